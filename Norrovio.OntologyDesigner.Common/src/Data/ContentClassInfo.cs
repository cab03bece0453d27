/*
 * Wraps a content class, possibly null, for display in lists. It holds an icon key computed once
 * at construction and reads the native and template flags from the class definition's metadata.
 * The shared Comparer puts the null entry first, then sorts the rest by kind and name.
 */
using Norrovio.OntologyDesigner.Specialized.Ontology;
using Norrovio.OntologyDesigner.Common.Common;
using System.Collections.Generic;

namespace Norrovio.OntologyDesigner.Common.Data
{
    public class ContentClassInfo
    {
        private class ContentClassInfoComparer : IComparer<ContentClassInfo>
        {
            public int Compare(ContentClassInfo x, ContentClassInfo y)
            {
                if (x.ContentClass == null)
                {
                    return (y.ContentClass == null) ? 0 : -1;
                }
                if (y.ContentClass == null)
                {
                    return  1;
                }
                // Plain classes score 0, templates 10 and native classes 20. For a native x and a
                // plain y, the result is 20 plus the name comparison. So while that comparison
                // stays between -9 and 9, plain classes sort before templates, templates before
                // native ones, and names order each group.
                int score1 = (x.IsNative ? 20 : x.IsTemplate ? 10 : 0);
                int score2 = (y.IsNative ? 20 : y.IsTemplate ? 10 : 0);
                return score1 - score2 + string.Compare(x.ContentClass.ClassName.Value, y.ContentClass.ClassName.Value);
            }
        }

        public string DisplayName 
        {
            get 
            {
                return ContentClass == null ? "(none)" : ContentClass.ClassName.Value;
            }
        }

        public string IconKey { get; private set; }

        public ContentClass ContentClass { get; private set; }

        public bool IsNative 
        {
            get 
            {
                // Assumes the definition's Metadata is a DefinitionMetadata; the null check covers
                // only a missing class.
                return ContentClass != null && (ContentClass.GetDefinition().Metadata as DefinitionMetadata).IsNative;
            }
        }

        public bool IsTemplate
        {
            get
            {
                return ContentClass != null && (ContentClass.GetDefinition().Metadata as DefinitionMetadata).IsTemplate;
            }
        }

        public static IComparer<ContentClassInfo> Comparer {get; private set;}

        static ContentClassInfo()
        {
            Comparer = new ContentClassInfoComparer();
        }

        public ContentClassInfo(ContentClass contentClass)
        {
            ContentClass = contentClass;
            IconKey = ImageUtils.GenerateContentClassIconKey(contentClass);
        }
    }
}
