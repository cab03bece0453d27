/*
 * Builds the typed child catalogue for a settings collection. Each instance fills childInfos with
 * eighteen entries, one per setting kind, pairing that kind's XmlNodeName with a factory delegate
 * that creates an empty setting of that kind. The base collection reads this catalogue through the
 * ChildInfos override. A static counter goes up on every construction.
 */
using System.Collections.Generic;
using System.ComponentModel;
using Norrovio.OntologyDesigner.Base.Ontology;
using Norrovio.Utils;
namespace Norrovio.OntologyDesigner.Specialized.Ontology
{
	public class Settings : BaseTypedItemCollection<BaseSetting>
	{
		/// <summary>
		/// Static, so one count is shared by every Settings instance in the process. It rises by
		/// one per constructor call and is never reset here.
		/// </summary>
		private static int InstanceIndex = 0;
		/// <summary>
		/// Filled once in the constructor and never replaced, so ChildInfos returns the same array
		/// for the whole life of an instance.
		/// </summary>
		readonly IEnumerable< BaseTypedItemCollection< BaseSetting >.BaseChildInfo > childInfos;
		protected override IEnumerable< BaseTypedItemCollection<BaseSetting>.BaseChildInfo > ChildInfos { get { return childInfos; } }
		public Settings(string xmlNodeName, string uid, BaseValueItemContainer newParent) : base(xmlNodeName, uid, newParent)
		{
			InstanceIndex++;
			// Each anonymous method captures this and reads ReadOnly when it is invoked, not when
			// the array is built. A setting created after the collection's ReadOnly flag changes
			// therefore gets the new flag. A new setting kind needs a ChildInfo entry here with
			// its XmlNodeName and factory; without one, that kind has no entry in the catalogue.
			childInfos = new BaseTypedItemCollection<BaseSetting>.BaseChildInfo[] {
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<IntSetting>(IntSetting.XmlNodeName, delegate() { return new IntSetting(ReadOnly); }),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<StringSetting>(StringSetting.XmlNodeName, delegate() { return new StringSetting(ReadOnly); }),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<BooleanSetting>(BooleanSetting.XmlNodeName, delegate() { return new BooleanSetting(ReadOnly); } ),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<LongStringSetting>(LongStringSetting.XmlNodeName, delegate() { return new LongStringSetting(ReadOnly); }),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<DimensionSetting>(DimensionSetting.XmlNodeName, delegate() { return new DimensionSetting(ReadOnly); }),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<EnumerationSetting>(EnumerationSetting.XmlNodeName, delegate() { return new EnumerationSetting(ReadOnly); }),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<GlobalizedShortStringSetting>(GlobalizedShortStringSetting.XmlNodeName, delegate() { return new GlobalizedShortStringSetting(ReadOnly); }),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<ContentClassReferenceSetting>(ContentClassReferenceSetting.XmlNodeName, delegate() { return new ContentClassReferenceSetting(ReadOnly); }),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<InnerContentClassReferenceSetting>(InnerContentClassReferenceSetting.XmlNodeName, delegate() { return new InnerContentClassReferenceSetting(ReadOnly); }),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<RelationReferenceSetting>(RelationReferenceSetting.XmlNodeName, delegate() { return new RelationReferenceSetting(ReadOnly); }),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<ContentClassReferencesSetting>(ContentClassReferencesSetting.XmlNodeName, delegate() { return new ContentClassReferencesSetting(ReadOnly); }),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<InnerContentClassReferencesSetting>(InnerContentClassReferencesSetting.XmlNodeName, delegate() { return new InnerContentClassReferencesSetting(ReadOnly); }),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<RelationReferencesSetting>(RelationReferencesSetting.XmlNodeName, delegate() { return new RelationReferencesSetting(ReadOnly); }),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<PropertyReferenceSetting>(PropertyReferenceSetting.XmlNodeName, delegate() { return new PropertyReferenceSetting(ReadOnly); }),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<PropertyReferencesSetting>(PropertyReferencesSetting.XmlNodeName, delegate() { return new PropertyReferencesSetting(ReadOnly); }),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<GlobalizedKeyValuesSetting>(GlobalizedKeyValuesSetting.XmlNodeName, delegate() { return new GlobalizedKeyValuesSetting(ReadOnly); }),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<DateTimeSetting>(DateTimeSetting.XmlNodeName, delegate() { return new DateTimeSetting(ReadOnly); } ),
				new BaseTypedItemCollection<BaseSetting>.ChildInfo<EnumerationReferenceSetting>(EnumerationReferenceSetting.XmlNodeName, delegate() { return new EnumerationReferenceSetting(ReadOnly); } )
			};
		}
		/// <summary>
		/// Fixed display text, the same for every instance whatever xmlNodeName it was built with.
		/// </summary>
		public override string FriendlyName { get { return "Settings"; } }
	}
}
