/*
 * Base model for layout and configuration elements: it maps one component to XML attributes and
 * child elements, and to JSON whose type discriminators pick the subtype. Enum and bool values are
 * read from strings by wrapper properties that fall back to defaults when parsing fails. CanRemove
 * decides, against a ConfigurationContext, whether a component is pruned, and
 * RemoveEmptyComponents applies that rule to the attached switch component. CopyVisibilityFrom and
 * CopyUiControlAttributes merge visibility and UI attributes from another component or a layout
 * parameter, each with its own precedence rule.
 */
using System.Diagnostics;
using System.Text.Json.Serialization;
using System.Xml.Serialization;
using EnsureThat;
using MetadataGenerator.Models.Base.Geofence;
using MetadataGenerator.Models.Base.Io;
using MetadataGenerator.Models.Base.Table;
using MetadataGenerator.Models.Base.Rules;
using MetadataGenerator.Models.Base.CustomScenario;
using MetadataGenerator.Models.Collections;
using MetadataGenerator.Models.Enum;
using MetadataGenerator.Models.Filtering;
using MetadataGenerator.Models.Layout;
using MetadataGenerator.Models.Layout.ModelBases;
using MetadataGenerator.Models.Lists;
using Column = MetadataGenerator.Models.Base.Table.Column;

namespace MetadataGenerator.Models.Base;

// Each listed type is written to JSON with its discriminator string, and Component itself uses
// "base"; by default System.Text.Json refuses to serialize an unlisted subtype through a Component
// reference.
[JsonDerivedType(typeof(Group), "group")]
[JsonDerivedType(typeof(Geozones), "geozones")]
[JsonDerivedType(typeof(Collection), "collection")]
[JsonDerivedType(typeof(List), "list")]
[JsonDerivedType(typeof(TextBox), "textBox")]
[JsonDerivedType(typeof(GroupBox), "groupBox")]
[JsonDerivedType(typeof(Placeholder), "placeholder")]
[JsonDerivedType(typeof(NumberInput), "numberInput")]
[JsonDerivedType(typeof(TableLabel), "tableLabel")]
[JsonDerivedType(typeof(EmptyLabel), "emptyLabel")]
[JsonDerivedType(typeof(TextBoxDomain), "textBoxDomain")]
[JsonDerivedType(typeof(TextBoxMasked), "textBoxMasked")]
[JsonDerivedType(typeof(DropDownList), "dropDownList")]
[JsonDerivedType(typeof(TableControl), "tableControl")]
[JsonDerivedType(typeof(Column), "column")]
[JsonDerivedType(typeof(EcoCalculator.Calculator), "calculator")]
[JsonDerivedType(typeof(Lls), "lls")]
[JsonDerivedType(typeof(Item), "item")]
[JsonDerivedType(typeof(IOItem), "iOItem")]
[JsonDerivedType(typeof(CanItem), "canItem")]
[JsonDerivedType(typeof(Bluetooth.Bluetooth), "bluetooth")]
[JsonDerivedType(typeof(CustomIoTable), "customIoTable")]
[JsonDerivedType(typeof(TabGroup), "tabGroup")]
[JsonDerivedType(typeof(CertificateFileTransfer), "certificateFileTransfer")]
[JsonDerivedType(typeof(Component), "base")]
[JsonDerivedType(typeof(GeoFrameBorder), "frameBorder")]
[JsonDerivedType(typeof(GeoName), "geoName")]
[JsonDerivedType(typeof(GeoRadius), "radius")]
[JsonDerivedType(typeof(GeoShapeType), "shapeType")]
[JsonDerivedType(typeof(GeoPointCount), "pointCount")]
[JsonDerivedType(typeof(BtItem), "btItem")]
[JsonDerivedType(typeof(BtDevice), "btDevice")]
[JsonDerivedType(typeof(BtDeviceType), "btDeviceType")]
[JsonDerivedType(typeof(BtScenarioType), "btScenarioType")]
[JsonDerivedType(typeof(TriggerSource), "triggerSource")]
[JsonDerivedType(typeof(IoCustom), "ioCustom")]
[JsonDerivedType(typeof(IoLevel), "ioLevel")]
[JsonDerivedType(typeof(IoOperand), "ioOperand")]
[JsonDerivedType(typeof(IoPriority), "ioPriority")]
[JsonDerivedType(typeof(IoText), "ioText")]
[JsonDerivedType(typeof(IoCanId), "ioCanId")]
[JsonDerivedType(typeof(IoDataMask), "ioDataMask")]
[JsonDerivedType(typeof(AveragingConstant), "averagingConstant")]
[JsonDerivedType(typeof(FileTransfer), "fileTransfer")]
[JsonDerivedType(typeof(TypedFileTransfer), "typedFileTransfer")]
[JsonDerivedType(typeof(TimePicker), "timePicker")]
[JsonDerivedType(typeof(MirrorComponent), "mirror")]
[JsonDerivedType(typeof(InlineComponents), "inlineComponents")]
[DebuggerDisplay("Label: {Label} ParameterId: {ParameterId} ComponentType: {ComponentType}")]
public class Component : IValidatable, ISwitchableComponent, IDependable, ILayoutElement, IGuid
{
	// The XML element name picks the Filter subtype, so a "NumberFilter" element deserializes as a
	// NumberInputFilter in the same list.
	[XmlElement("Filter", typeof(Filter))]
	[XmlElement("CollectionFilter", typeof(CollectionFilter))]
	[XmlElement("NumberFilter", typeof(NumberInputFilter))]
	[XmlElement("ListFilter", typeof(ListFilter))]
	[XmlElement("TextFilter", typeof(TextBoxFilter))]
	public List<Filter> Filters { get; set; }

	[XmlAttribute]
	public string GeofenceId { get; set; }

	[XmlAttribute]
	public string AliasId { get; set; }

	[XmlAttribute]
	public int RelativeParameterIdOffset { get; set; }

	// CanRemove treats 0 as having no parameter.
	[XmlAttribute]
	public int ParameterId { get; set; }

	[XmlAttribute]
	public int AvlId { get; set; }

	// Any string that does not parse falls back to ComponentType.Base, including null; for example
	// "Foo" gives Base. Enum.TryParse is case-sensitive here and also accepts numeric strings.
	[XmlAttribute("ComponentType")]
	public string ComponentTypeString
	{
		get => ComponentType.ToString();
		set => ComponentType = System.Enum.TryParse(value, out ComponentType type)
			? type
			: ComponentType.Base;
	}
	
	// Subclasses that override only the getter, such as CustomButton, still accept a value through
	// the inherited setter but always report their fixed type, so a parsed XML value is ignored
	// for them.
	[XmlIgnore]
	public virtual ComponentType ComponentType { get; set; }

	[XmlAttribute("ParameterType")]
	public string ParameterTypeString
	{
		get => ParameterType.ToString();
		// An unparsable or null string gives ParameterType.None.
		set => ParameterType = System.Enum.TryParse(value, out ParameterType type)
			? type
			: ParameterType.None;
	}

	[XmlIgnore]
	public virtual ParameterType ParameterType { get; set; }

	[XmlAttribute]
	public string Label { get; set; }

	[XmlAttribute]
	public virtual string Min { get; set; }

	[XmlAttribute]
	public virtual string Max { get; set; }

	[XmlAttribute]
	public int MinId { get; set; }

	[XmlAttribute]
	public int MaxId { get; set; }

	[XmlAttribute]
	public string Default { get; set; }

	[XmlAttribute]
	public string Increment { get; set; }

	[XmlAttribute]
	public string Units { get; set; }

	[XmlAttribute]
	public string Guid { get; set; }

	[XmlAttribute]
	public string VisibilityDependOnId { get; set; }

	[XmlAttribute]
	public string VisibilityDependOnValues { get; set; }

	[XmlAttribute]
	public string VisibilityDependOn { get; set; }

	[XmlAttribute]
	public string InvisibilityDependOnValues { get; set; }

	[XmlAttribute]
	public string VisibilityDependOnMask { get; set; }

	[XmlAttribute]
	public string VisibilityDependOnIdDelta { get; set; }

	[XmlAttribute]
	public string DisableOnValues { get; set; }

	[XmlAttribute]
	public string Feature { get; set; }

	[XmlAttribute]
	public virtual string Validate { get; set; }

	[XmlAttribute]
	public string ValidationDependsOn { get; set; }

	[XmlAttribute]
	public string TextMask { get; set; }

	[XmlAttribute]
	public string TextWrap { get; set; }

	[XmlAttribute]
	public string TextMinLength { get; set; }

	[XmlAttribute]
	public string TextMaxLength { get; set; }

	// XML uses the attribute name "Collection", while JSON uses the property name.
	[XmlAttribute("Collection")]
	public string CollectionName { get; set; }

	[XmlAttribute]
	public string EnableOnValues { get; set; }

	[XmlAttribute]
	public string Orientation { get; set; }

	[XmlAttribute]
	public string SourceBindToList { get; set; }

	[XmlAttribute]
	public string HWAttribute { get; set; }

	[XmlAttribute]
	public string Placeholder { get; set; }

	[XmlAttribute]
	public string Tooltip { get; set; }

	// Without XmlAttribute this is written as a child element; a non-null ListConfig also keeps
	// the component in CanRemove.
	public CollectionConfiguration CollectionConfig { get; set; }

	public ListConfiguration ListConfig { get; set; }

	[XmlAttribute]
	public string DependsOnList { get; set; }

	[XmlAttribute]
	public string GoToTooltip { get; set; }

	[XmlAttribute]
	public string CollectionType { get; set; }

	[XmlAttribute]
	public string CollectionStyle { get; set; }

	[XmlAttribute]
	public bool Switch { get; set; }

	[XmlAttribute]
	public string Condition { get; set; }

	[XmlAttribute]
	public string RequestId { get; set; }

	[XmlAttribute]
	public string Name { get; set; }

	[XmlAttribute]
	public bool HiddenByDefault { get; set; }

	[XmlAttribute]
	public string ValueConverter { get; set; }
	
	// XmlIgnore does not affect System.Text.Json, so this and the other XmlIgnore properties are
	// still written to JSON.
	[XmlIgnore]
	public string IoType { get; set; }

	[XmlIgnore]
	public virtual string LocalizationKey { get; set; }

	// MemberwiseClone copies field by field, so Filters, the configurations and SwitchComponent
	// are shared with the original and changes to them show in both.
	public virtual Component ShallowCopy()
	{
		return MemberwiseClone() as Component;
	}

	// The base version ignores both versions and returns the same instance.
	public virtual Component ResolveComponentOverride(Version softwareVersion, string hwVersion)
	{
		return this;
	}
	
	[XmlAttribute]
	public int SwitchId { get; set; }

	[XmlAttribute]
	public string SwitchValue { get; set; }

	[XmlAttribute]
	public string SwitchDefaultValue { get; set; }

	[XmlAttribute]
	public string SwitchOffValue { get; set; }

	[XmlAttribute]
	public string SwitchOnValue { get; set; }

	[XmlAttribute]
	public string DynamicSwitchId { get; set; }

	// Only set in code, never read from XML; both CanRemove and RemoveEmptyComponents depend on
	// it.
	[XmlIgnore]
	public Component SwitchComponent { get; set; }

	// When true, CanRemove returns false before any other check.
	[XmlIgnore]
	public bool KeepInLayout { get; set; } = false;
	
	// The raw string is kept so that XML writes back exactly what was read.
	private string allowLeadingZerosStr;
	[XmlAttribute("AllowLeadingZeros")]
	public string AllowLeadingZerosStr
	{
		get => allowLeadingZerosStr;
		set
		{
			allowLeadingZerosStr = value;
			// Only strings bool.TryParse accepts as true, such as "true" or "True", enable it;
			// null, "1" or "yes" give false.
			AllowLeadingZeros = bool.TryParse(value, out bool result) && result;
		}
	}

	// Setting this directly leaves AllowLeadingZerosStr unchanged, so XML output still reflects
	// the last string.
	[XmlIgnore]
	public virtual bool AllowLeadingZeros { get; set; } = false;

	// The base version only detaches the switch component when that component is removable itself.
	public virtual void RemoveEmptyComponents(ConfigurationContext context)
	{
		if (SwitchComponent != null
		    && SwitchComponent.CanRemove(context))
		{
			SwitchComponent = null;
		}
	}

	// The checks run in order: KeepInLayout keeps it, then certain types are always kept, then a
	// device rejection removes it, and otherwise it is removed only when it has nothing to hold.
	// For example, ParameterId 0 with no switch and no list config gives true, while ParameterId
	// 105 gives false.
	public virtual bool CanRemove(ConfigurationContext context)
	{
		if (KeepInLayout)
		{
			return false;
		}
		// These types stay even when the device rejects the parameter.
		if (ComponentType is ComponentType.PasswordBox or ComponentType.None or ComponentType.ValueMonitor)
			return false;
		if (!context.DoesDeviceAcceptParameter(this))
			return true;
		
		return ParameterId == 0 
		       && SwitchComponent == null
		       && ListConfig == null;
	}

	// Nothing is copied if any of the three own visibility sources is set. Otherwise all eight
	// fields are overwritten, including own values such as VisibilityDependOnValues or
	// EnableOnValues, even with null from the other component.
	public void CopyVisibilityFrom(Component other)
	{
		if (!string.IsNullOrEmpty(VisibilityDependOn)
		    || !string.IsNullOrEmpty(VisibilityDependOnId)
		    || !string.IsNullOrEmpty(VisibilityDependOnIdDelta))
		{
			return;
		}
		VisibilityDependOn = other.VisibilityDependOn;
		VisibilityDependOnId = other.VisibilityDependOnId;
		VisibilityDependOnValues = other.VisibilityDependOnValues;
		InvisibilityDependOnValues = other.InvisibilityDependOnValues;
		VisibilityDependOnMask = other.VisibilityDependOnMask;
		VisibilityDependOnIdDelta = other.VisibilityDependOnIdDelta;
		DisableOnValues = other.DisableOnValues;
		EnableOnValues = other.EnableOnValues;
	}

	// Placeholder, Tooltip and Switch are always taken from the parameter, even when it holds null
	// or false; the remaining fields change only when the parameter's value is non-empty.
	public void CopyUiControlAttributes(Layout.Parameter parameter)
	{
		Placeholder = parameter.Placeholder;
		Tooltip = parameter.Tooltip;
		Switch = parameter.Switch;
		VisibilityDependOn = OverrideVisibilityIfNecessary(VisibilityDependOn, parameter.VisibilityDependOn);
		VisibilityDependOnId = OverrideVisibilityIfNecessary(VisibilityDependOnId, parameter.VisibilityDependOnId);
		VisibilityDependOnValues = OverrideVisibilityIfNecessary(VisibilityDependOnValues, parameter.VisibilityDependOnValues);
		InvisibilityDependOnValues = OverrideVisibilityIfNecessary(InvisibilityDependOnValues, parameter.InvisibilityDependOnValues);
		VisibilityDependOnMask = OverrideVisibilityIfNecessary(VisibilityDependOnMask, parameter.VisibilityDependOnMask);
		VisibilityDependOnIdDelta = OverrideVisibilityIfNecessary(VisibilityDependOnIdDelta, parameter.VisibilityDependOnIdDelta);
		GoToTooltip = OverrideVisibilityIfNecessary(GoToTooltip, parameter.GoToTooltip);
		CollectionStyle = OverrideVisibilityIfNecessary(CollectionStyle, parameter.CollectionStyle);
		Condition = OverrideVisibilityIfNecessary(Condition, parameter.Condition);
		Validate = OverrideVisibilityIfNecessary(Validate, parameter.Validate);
	}

	// The base version does nothing; subclasses fill themselves from the layout and container
	// contexts.
	public virtual void Fill(LayoutContext layoutContext, ContainerContext containerContext)
	{
	}

	// The parameter's value wins only when it is non-empty: ("a", "") gives "a", and ("a", "b")
	// gives "b".
	private static string OverrideVisibilityIfNecessary(string uiControlAttribute, string parameterAttribute)
	{
		return string.IsNullOrEmpty(parameterAttribute) 
			? uiControlAttribute 
			: parameterAttribute;
	}
}
