/*
 * Exposes display text and an icon key for a content class reference. When the reference points at
 * no class, it falls back to "(none)" and "ContentClassIcon".
 */
using Norrovio.OntologyDesigner.Common.Common;
using Norrovio.OntologyDesigner.Specialized.Ontology;

namespace Norrovio.OntologyDesigner.Common.Editors.Proxies
{
    public class ClassReferenceProxy : BaseItemProxy<ContentClassReference>
    {
        public ClassReferenceProxy(ContentClassReference newClassReference) :
            base(newClassReference)
        {
        }

        public string ReferencedClassName
        {
            get
            {
                return (proxiedObject.ReferencedClass.Value != null) ?
                    proxiedObject.ReferencedClass.Value.ClassName.Value : "(none)";
            }
        }

        public string IconKey
        {
            get
            {
                // ImageUtils derives the key from the referenced class itself, so different
                // classes can map to different icons.
                return (proxiedObject.ReferencedClass.Value != null) ?
                    ImageUtils.GenerateContentClassIconKey(proxiedObject.ReferencedClass.Value) : "ContentClassIcon";
            }
        }
    }
}
