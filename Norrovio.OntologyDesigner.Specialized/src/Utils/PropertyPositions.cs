/*
 * Represents a property layout as a tree. The root has an empty name, group nodes carry a '#'
 * prefix in their name, and leaves are property names; each node keeps its children in order in a
 * linked list. Parse turns text such as "Main( Title Body )" into that tree, and ToString writes
 * it back in the same form. Combine merges a newer layout into an older one: the newer one's order
 * and nesting win, and nodes only the older one has are kept. Equality, hashing and every lookup
 * use the stored name only, so names act as unique across a tree, and a second node with a name
 * already seen is matched as the first.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;

namespace Norrovio.OntologyDesigner.Specialized.Utils
{
    public class PropertyPositions
    {
        /// <summary>
        /// Group names start with '#', a character Parse never takes from input text, so only group
        /// tokens get it; the root's name is empty.
        /// </summary>
        private string _name;
        public bool IsGroup
        {
            get
            {
                return (_name.StartsWith("#") && _name.Length > 0);
            }
        }
        /// <summary>
        /// Strips every '#' from a group name; property names are returned unchanged.
        /// </summary>
        public string Name
        {
            get
            {
                if (!this.IsGroup) {
                    return this._name;
                }
                return this._name.Replace("#", "");
            }
        }

        private LinkedList<PropertyPositions> _childrenLinked = new LinkedList<PropertyPositions>();
        /// <summary>
        /// Set on every node created by Parse and clone; the root's Parent is null, which the
        /// sibling and move logic treat as the top.
        /// </summary>
        private PropertyPositions Parent;

        #region static
        public PropertyPositions()
        {
            _name = "";
        }
        public PropertyPositions(string name)
        {
            _name = name;
        }
        public PropertyPositions(string name, PropertyPositions parent)
        {
            _name = name;
            Parent = parent;
        }

        /// <summary>
        /// Works in two stages: a character filter normalizes the text, then tokens ending in '('
        /// open a group, ')' closes it, and any other token becomes a property of the current
        /// group. A null or empty string yields an empty root.
        /// </summary>
        public static PropertyPositions Parse(string propertyPositions)
        {
            if (propertyPositions == null) {
                propertyPositions = "";
            }
            char[] charsT = propertyPositions.ToCharArray();
            StringBuilder sbT = new StringBuilder();
            char last = ' ';
            for (int i = 0; i < charsT.Length; i++) {
                char chr = charsT[i];
                // A space is kept only right after a letter or digit, so runs of spaces collapse
                // to one and spaces after '(' or ')' vanish. Any character other than letters,
                // digits, '(', ')', '.' and '_' is dropped.
                if (chr.Equals(' ')) {
                    if (Char.IsLetterOrDigit(last)) {
                        sbT.Append(chr);
                        last = chr;
                    }
                }
                else {
                    if (Char.IsLetterOrDigit(chr) || chr.Equals('(') || chr.Equals(')') || chr.Equals('.') || chr.Equals('_')) {
                        sbT.Append(chr);
                        last = chr;
                    }
                }
            }
            propertyPositions = sbT.ToString();
            // Joins a name to its '(' and then pads the parentheses with spaces, so splitting
            // gives tokens like "Main(", "Title" and ")"; for example "Main (Title)" becomes
            // "Main( Title ) ".
            propertyPositions = propertyPositions.Replace(" (", "(");
            propertyPositions = propertyPositions.Replace("(", "( ");
            propertyPositions = propertyPositions.Replace(")", " ) ");
            string[] strings = propertyPositions.Split(new char[]
            {
                ' '
            }, StringSplitOptions.RemoveEmptyEntries);
            charsT = propertyPositions.ToCharArray();
            PropertyPositions rootProperty = new PropertyPositions();
            PropertyPositions currentProperty = rootProperty;
            for (int i = 0; i < strings.Length; i++) {
                string current = strings[i];
                if (current.EndsWith("(")) {
                    current = current.Substring(0, current.Length - 1);
                    // A bare "(" gives a group whose Name is empty.
                    PropertyPositions posNew = new PropertyPositions("#" + current, currentProperty);
                    currentProperty.ChildrenAdd(posNew);
                    currentProperty = posNew;
                }
                else {
                    // Extra ')' at the top level are ignored, and groups left open at the end
                    // simply close, so unbalanced text still parses.
                    if (current == ")") {
                        if (currentProperty.Parent != null) {
                            currentProperty = currentProperty.Parent;
                        }
                    }
                    else {
                        PropertyPositions posNew = new PropertyPositions(current, currentProperty);
                        currentProperty.ChildrenAdd(posNew);
                    }
                }
            }
            return rootProperty;
        }
        #endregion

        #region Linked list

        /// <summary>
        /// Looks up this node in its parent's child list by name and returns the sibling before it.
        /// Returns null at the root, at the start of the list, or when the parent's list no longer
        /// holds this name, as after ChildrenReset.
        /// </summary>
        private PropertyPositions Previous
        {
            get
            {
                if (Parent == null) {
                    return null;
                }
                LinkedListNode<PropertyPositions> prop = Parent.find2(this);
                if (prop == null) {
                    return null;
                }
                LinkedListNode<PropertyPositions> item = prop.Previous;
                if (item == null) {
                    return null;
                }
                return item.Value;
            }
        }
        private PropertyPositions Next
        {
            get
            {
                if (Parent == null) {
                    return null;
                }
                LinkedListNode<PropertyPositions> prop = Parent.find2(this);
                if (prop == null) {
                    return null;
                }
                LinkedListNode<PropertyPositions> item = prop.Next;
                if (item == null) {
                    return null;
                }
                return item.Value;
            }
        }

        private LinkedListNode<PropertyPositions> find(PropertyPositions element)
        {
            return _childrenLinked.Find(element);
        }
        /// <summary>
        /// Finds the first child with the same name; both == and LinkedList.Find compare by name,
        /// so the node returned may wrap a different object than element.
        /// </summary>
        private LinkedListNode<PropertyPositions> find2(PropertyPositions element)
        {
            foreach (PropertyPositions item in _childrenLinked) {
                if (item == element) {
                    return _childrenLinked.Find(item);
                }
            }
            return null;
        }
        /// <summary>
        /// Depth-first search by name across the subtree that returns the list node, so the caller
        /// can remove it from whichever list holds it; going deeper than 20 levels throws.
        /// </summary>
        private LinkedListNode<PropertyPositions> findRecursive(PropertyPositions element, int recurseLevel)
        {
            if (recurseLevel > 20) {
                throw new Exception("Recurse level is too deep for the PropertyPositions");
            }
            LinkedListNode<PropertyPositions> first = this.find2(element);
            if (first == null) {
                foreach (PropertyPositions item in _childrenLinked) {
                    first = item.findRecursive(element, recurseLevel + 1);
                    if (first != null) {
                        break;
                    }
                }
            }
            return first;
        }

        private void ChildrenAdd(PropertyPositions newChild)
        {
            _childrenLinked.AddLast(newChild);
        }
        /// <summary>
        /// Throws when no direct child has the reference's name; otherwise the new node goes right
        /// after the first match.
        /// </summary>
        private void ChildrenAddAfter(PropertyPositions reference, PropertyPositions newChild)
        {
            LinkedListNode<PropertyPositions> node = find2(reference);
            if (node == null) {
                throw new Exception("Reference element \"" + ((reference != null) ? reference.ToString() : null) + "\" was not found in the group \"" + Name + "\" while trying to add element \"" + newChild.Name + "\". ");
            }
            _childrenLinked.AddAfter(node, newChild);
        }
        private void ChildrenAddBefore(PropertyPositions reference, PropertyPositions newChild)
        {
            LinkedListNode<PropertyPositions> node = find2(reference);
            if (node == null) {
                throw new Exception("Reference element \"" + ((reference != null) ? reference.ToString() : null) + "\" was not found in the group \"" + Name + "\" while trying to add element \"" + newChild.Name + "\". ");

            }
            _childrenLinked.AddBefore(node, newChild);
        }
        /// <summary>
        /// Removes the first child with a matching name, which is the node itself when names are
        /// unique.
        /// </summary>
        private void ChildrenRemove(PropertyPositions newChild)
        {
            _childrenLinked.Remove(newChild);
        }
        private int ChildrenCount
        {
            get
            {
                return _childrenLinked.Count;
            }
        }
        private IEnumerable<PropertyPositions> ChildrenAll
        {
            get
            {
                return _childrenLinked;
            }
        }
        private void ChildrenReset()
        {
            _childrenLinked = new LinkedList<PropertyPositions>();
        }

        #endregion

        public static PropertyPositions Combine(string posOrg, string posNew)
        {
            return Combine(Parse(posOrg), Parse(posNew));
        }

        /// <summary>
        /// Works on clones, so neither argument changes, and returns the updated clone of posOrg.
        /// Each node of the new tree is matched by name against the old tree. The anchor is the
        /// nearest preceding sibling in the new tree that also sits under a same-named parent in
        /// the old tree, or failing that the nearest such following sibling. A matched old node is
        /// moved next to its anchor. Example: old "A B C" and new "C A" give "C A B", because C is
        /// placed before A and A after C.
        /// </summary>
        public static PropertyPositions Combine(PropertyPositions posOrg, PropertyPositions posNew)
        {
            posOrg = clone(posOrg);
            posNew = clone(posNew);
            UniqueList<PropertyPositions> allOrgElementsList = posOrg.GetAll();
            UniqueList<PropertyPositions> allNewElementsList = posNew.GetAll();
            allOrgElementsList.ToArray();
            foreach (PropertyPositions element in allNewElementsList.ToArray()) {
                if (allOrgElementsList.Contains(element)) {
                    PropertyPositions posOrgItem = allOrgElementsList.Get(element);
                    PropertyPositions newRefElementAfter = null;
                    PropertyPositions newRefElementBefore = getRefElementBefore(element, allOrgElementsList);
                    if (newRefElementBefore == null) {
                        newRefElementAfter = getRefElementAfter(element, allOrgElementsList);
                    }
                    // Without an anchor, a matched node keeps its place when its parent name
                    // already agrees and otherwise is appended to the same-named parent.
                    if (((newRefElementAfter != null) ? newRefElementAfter : newRefElementBefore) != null) {
                        if (posOrgItem.Parent == element.Parent) {
                            posOrgItem.Parent.ChildrenRemove(posOrgItem);
                            if (newRefElementAfter != null) {
                                posOrgItem.Parent.ChildrenAddBefore(newRefElementAfter, posOrgItem);
                            }
                            if (newRefElementBefore != null) {
                                posOrgItem.Parent.ChildrenAddAfter(newRefElementBefore, posOrgItem);
                            }
                        }
                        else {
                            // Get throws when the old tree has no node named like the new parent.
                            PropertyPositions newPosOrgItem = allOrgElementsList.Get(element.Parent);
                            posOrgItem.Parent.ChildrenRemove(posOrgItem);
                            posOrgItem.Parent = newPosOrgItem;
                            if (newRefElementAfter != null) {
                                posOrgItem.Parent.ChildrenAddBefore(newRefElementAfter, posOrgItem);
                            }
                            if (newRefElementBefore != null) {
                                posOrgItem.Parent.ChildrenAddAfter(newRefElementBefore, posOrgItem);
                            }
                        }
                    }
                    else {
                        if (posOrgItem.Parent != element.Parent) {
                            PropertyPositions newPosOrgItem = allOrgElementsList.Get(element.Parent);
                            posOrgItem.Parent.ChildrenRemove(posOrgItem);
                            posOrgItem.Parent = newPosOrgItem;
                            posOrgItem.Parent.ChildrenAdd(posOrgItem);
                        }
                    }
                }
                else {
                    // The node is unmatched, so the new-tree node itself is moved into the old
                    // tree; for example, old "A B" and new "A X" give "A X B".
                    PropertyPositions newRefElementAfter = null;
                    PropertyPositions newRefElementBefore = getRefElementBefore(element, allOrgElementsList);
                    if (newRefElementBefore == null) {
                        newRefElementAfter = getRefElementAfter(element, allOrgElementsList);
                    }
                    PropertyPositions newPosOrgItem = allOrgElementsList.Get(element.Parent);
                    element.Parent = newPosOrgItem;
                    // Its children are cleared because each child is visited on its own and
                    // attached under it by name. With the list empty, their sibling lookups find
                    // nothing and they are appended in the order they are visited.
                    element.ChildrenReset();
                    // Registering it lets later nodes find it as a parent or an anchor.
                    allOrgElementsList.Add(element);
                    PropertyPositions posParent = (newRefElementAfter != null) ? newRefElementAfter : newRefElementBefore;
                    // Inserts beside the anchor only when the anchor is under the same parent;
                    // otherwise appends to the parent group.
                    if (posParent != null && posParent.Parent == element.Parent) {
                        if (newRefElementAfter != null) {
                            newPosOrgItem.ChildrenAddBefore(newRefElementAfter, element);
                        }
                        if (newRefElementBefore != null) {
                            newPosOrgItem.ChildrenAddAfter(newRefElementBefore, element);
                        }
                    }
                    else {
                        newPosOrgItem.ChildrenAdd(element);
                    }
                }
            }
            return posOrg;
        }
        /// <summary>
        /// Each step back does a linear scan of the sibling list. A match must sit under a
        /// same-named parent in both trees, so a sibling moved elsewhere in the old tree is
        /// skipped.
        /// </summary>
        private static PropertyPositions getRefElementBefore(PropertyPositions element, UniqueList<PropertyPositions> allElements)
        {
            for (element = element.Previous; element != null; element = element.Previous) {
                if (allElements.Contains(element) && allElements.Get(element).Parent == element.Parent) {
                    return allElements.Get(element);
                }
            }
            return null;
        }
        /// <summary>
        /// Throws after 1000 following siblings have been checked.
        /// </summary>
        private static PropertyPositions getRefElementAfter(PropertyPositions element, UniqueList<PropertyPositions> allElements)
        {
            int count = 0;
            for (element = element.Next; element != null; element = element.Next) {
                count++;
                if (count > 1000) {
                    throw new Exception("Unable to parse property positions");
                }
                if (allElements.Contains(element) && allElements.Get(element).Parent == element.Parent) {
                    return allElements.Get(element);
                }
            }
            return null;
        }

        /// <summary>
        /// Writes groups as "Name( child child ) ", empty groups as "Name()" and the root without
        /// parentheses, a form Parse reads back into the same tree. For example, a Main group
        /// holding Title comes out as "Main( Title )" followed by spaces.
        /// </summary>
        public override string ToString()
        {
            StringBuilder sb = new StringBuilder();
            buildString(sb);
            return sb.ToString();
        }
        private void buildString(StringBuilder sb)
        {
            sb.Append(_name.Replace("#", ""));
            if (ChildrenCount > 0) {
                if (_name.Length > 0) {
                    sb.Append("( ");
                }
                foreach (PropertyPositions item in ChildrenAll) {
                    item.buildString(sb);
                    sb.Append(" ");
                }
                if (_name.Length > 0) {
                    sb.Append(") ");
                }
            }
            else if (_name.StartsWith("#")) {
                sb.Append("()");
            }
        }

        /// <summary>
        /// Prints each top-level node on its own lines, indenting three spaces per level of
        /// nesting; the root's name is never printed.
        /// </summary>
        public string ToStringWithIndent()
        {
            StringBuilder sb = new StringBuilder();
            foreach (PropertyPositions item in ChildrenAll) {
                item.buildStringWithIndent(sb, 0);
                sb.AppendLine();
            }
            return sb.ToString();
        }
        private void buildStringWithIndent(StringBuilder sb, int level)
        {
            sb.Append(new string(' ', level * 3) + _name.Replace("#", ""));
            if (ChildrenCount > 0) {
                if (_name.Length > 0) {
                    sb.AppendLine("( ");
                }
                foreach (PropertyPositions item in ChildrenAll) {
                    item.buildStringWithIndent(sb, level + 1);
                    sb.AppendLine();
                }
                if (_name.Length > 0) {
                    sb.Append(new string(' ', level * 3) + ") ");
                }
            }
            else if (_name.StartsWith("#")) {
                sb.Append(new string(' ', level * 3) + "()");
            }
        }

        /// <summary>
        /// Removes the first node named exactly property anywhere in the subtree, does nothing when
        /// there is none, and returns this for chaining.
        /// </summary>
        public PropertyPositions RemoveProperty(string property)
        {
            PropertyPositions posProp = new PropertyPositions(property);
            LinkedListNode<PropertyPositions> nodeProp = findRecursive(posProp, 0);
            if (nodeProp != null) {
                nodeProp.List.Remove(nodeProp.Value);
            }
            return this;
        }
        /// <summary>
        /// Same as RemoveProperty, but the probe gets the '#' prefix so only a group matches.
        /// </summary>
        public PropertyPositions RemoveGroup(string group)
        {
            PropertyPositions posProp = new PropertyPositions("#" + group);
            LinkedListNode<PropertyPositions> nodeProp = findRecursive(posProp, 0);
            if (nodeProp != null) {
                nodeProp.List.Remove(nodeProp.Value);
            }
            return this;
        }


        public void AddPropertyFirst(string newChild)
        {
            _childrenLinked.AddFirst(new PropertyPositions(newChild));
        }
        /// <summary>
        /// The reference is only a name probe; this throws when no direct child has that name.
        /// </summary>
        public void AddPropertyAfter(string reference, string newChild)
        {
            ChildrenAddAfter(new PropertyPositions(reference, this), new PropertyPositions(newChild, this));
        }
        public void AddPropertyBefore(string reference, string newChild)
        {
            ChildrenAddBefore(new PropertyPositions(reference, this), new PropertyPositions(newChild, this));
        }
        public void AddPropertyLast(string newChild)
        {
            _childrenLinked.AddLast(new PropertyPositions(newChild, this));
        }
        /// <summary>
        /// Uses this node's own Name as the group. On the root, whose name is empty, it appends to
        /// the root; on a group, it appends to that group, which GetAll lists first.
        /// </summary>
        public void AddProperty(string property)
        {
            AddProperty(property, Name);
        }
        /// <summary>
        /// An empty group name selects the node with an empty name, which is the root when called
        /// on it; a group name that matches no node makes Get throw.
        /// </summary>
        public void AddProperty(string property, string group)
        {
            UniqueList<PropertyPositions> list2 = GetAll();
            string newGroup = (group.Length > 0) ? "#" + group : group;
            PropertyPositions groupItem = list2.Get(new PropertyPositions(newGroup));
            groupItem.ChildrenAdd(new PropertyPositions(property, groupItem));
        }
        public void AddGroup(string group)
        {
            AddGroup(group, "");
        }
        public void AddGroup(string group, string parentGroup)
        {
            UniqueList<PropertyPositions> list2 = GetAll();
            string newGroup = (parentGroup.Length > 0) ? "#" + parentGroup : parentGroup;
            PropertyPositions groupItem = list2.Get(new PropertyPositions(newGroup));
            groupItem.ChildrenAdd(new PropertyPositions("#" + group, groupItem));
        }


        public IEnumerable<PropertyPositions> Children
        {
            get
            {
                return _childrenLinked;
            }
        }
        /// <summary>
        /// Collects every non-empty, non-group name in the subtree, each once.
        /// </summary>
        public UniqueList<string> GetProperties()
        {
            UniqueList<string> setRet = new UniqueList<string>();
            foreach (PropertyPositions child in GetAll()) {
                if (!child._name.StartsWith("#") && child._name.Length > 0) {
                    setRet.Add(child._name);
                }
            }
            return setRet;
        }
        public UniqueList<string> GetGroups()
        {
            UniqueList<string> setRet = new UniqueList<string>();
            foreach (PropertyPositions child in GetAll()) {
                if (child.IsGroup) {
                    setRet.Add(child._name.Replace("#", ""));
                }
            }
            return setRet;
        }
        /// <summary>
        /// Returns the first matching group in traversal order, or null.
        /// </summary>
        public PropertyPositions GetGroup(string name)
        {
            foreach (PropertyPositions child in GetAll()) {
                if (child.IsGroup && child.Name == name) {
                    return child;
                }
            }
            return null;
        }
        /// <summary>
        /// Holds this node plus every descendant, keyed by name. A later node whose name was
        /// already seen is skipped, but its children are still visited.
        /// </summary>
        private UniqueList<PropertyPositions> GetAll()
        {
            UniqueList<PropertyPositions> list = new UniqueList<PropertyPositions>();
            list.Add(this);
            getAll(list);
            return list;
        }
        private void getAll(UniqueList<PropertyPositions> all)
        {
            foreach (PropertyPositions child in ChildrenAll) {
                if (!all.Contains(child)) {
                    all.Add(child);
                }
                child.getAll(all);
            }
        }

        /// <summary>
        /// Deep copy that keeps names and child order and points each copy's Parent at the copied
        /// parent; the top copy gets a null Parent.
        /// </summary>
        private static PropertyPositions clone(PropertyPositions p)
        {
            return clone(null, p);
        }
        private static PropertyPositions clone(PropertyPositions clonedParent, PropertyPositions p)
        {
            PropertyPositions r = new PropertyPositions(p._name, clonedParent);
            foreach (PropertyPositions child in p.ChildrenAll) {
                r.ChildrenAdd(clone(r, child));
            }
            return r;
        }

        /// <summary>
        /// Compares names only, so two distinct nodes with the same name are equal; null equals
        /// only null.
        /// </summary>
        public static bool operator ==(PropertyPositions a, PropertyPositions b)
        {
            if ((object)a == null && (object)b == null) {
                return true;
            }
            if ((object)a == null || (object)b == null) {
                return false;
            }
            return a._name == b._name;
        }
        public static bool operator !=(PropertyPositions a, PropertyPositions b)
        {
            if ((object)a == null && (object)b == null) {
                return false;
            }
            if ((object)a == null || (object)b == null) {
                return true;
            }
            return a._name != b._name;
        }

        public override bool Equals(object obj)
        {
            return _name.Equals(((PropertyPositions)obj)._name);
        }
        /// <summary>
        /// Name-based hash that matches Equals, which UniqueList's dictionary and LinkedList.Find
        /// depend on.
        /// </summary>
        public override int GetHashCode()
        {
            return _name.GetHashCode();
        }
    }
}
