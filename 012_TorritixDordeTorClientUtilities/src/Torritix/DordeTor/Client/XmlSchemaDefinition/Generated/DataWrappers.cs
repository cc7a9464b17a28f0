using System;
using System.CodeDom.Compiler;
using System.ComponentModel;
using System.Diagnostics;
using System.Diagnostics.CodeAnalysis;
using System.Xml.Serialization;

namespace Torritix.DordeTor.Client.XmlSchemaDefinition.Generated
{
    /// <summary>
    /// Represents the Diagnostic section in the Result XML tree 
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class DiagInfoType
    {
        private TestsType testsField;

        private TestRunType[] testRunField;

        private SoftwareDiagnosticType[] softwareDiagnosticField;

        /// <summary>
        /// Represents the Tests element in the Result XML tree
        /// </summary>
        [XmlElement(ElementName = "Tests")]
        public TestsType Tests
        {
            get { return this.testsField; }
            set { this.testsField = value; }
        }

        /// <summary>
        /// Represents the TestRun element in the Result XML tree
        /// </summary>
        [XmlElement(ElementName = "TestRun")]
        public TestRunType[] TestRun
        {
            get { return this.testRunField; }
            set { this.testRunField = value; }
        }

        /// <summary>
        /// Represents the SoftwareDiagnostic in the Result XML tree
        /// </summary>
        [XmlElement(ElementName = "SoftwareDiagnostic")]
        public SoftwareDiagnosticType[] SoftwareDiagnostic
        {
            get { return this.softwareDiagnosticField; }
            set { this.softwareDiagnosticField = value; }
        }
    }

    /// <summary>
    /// <para>This class represents the test results</para>
    /// Each test run has a unique device ID and a number of passes.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class TestRunType
    {
        private object[] itemsField;

        private ItemsChoiceType1[] itemsElementNameField;

        private int currentPassField;

        private int indexField;

        /// <summary>
        /// Gets or sets the object that represents child elements of Test run such as 'Aborted', 'Aborting', etc.
        /// </summary>
        [XmlElement("Aborted", typeof(ActionType))]
        [XmlElement("Aborting", typeof(ActionType))]
        [XmlElement("CustomerErrorCode", typeof(string))]
        [XmlElement("Device", typeof(DeviceType))]
        [XmlElement("ElapsedTime", typeof(DurationType))]
        [XmlElement("EstimatedTimeLeft", typeof(DurationType))]
        [XmlElement("Finished", typeof(ActionType))]
        [XmlElement("GUID", typeof(string), DataType = "token")]
        [XmlElement("MaxTime", typeof(DurationType))]
        [XmlElement("MessageBox", typeof(MessageBoxType))]
        [XmlElement("Parameter", typeof(ParameterType))]
        [XmlElement("PercentComplete", typeof(PercentCompleteType))]
        [XmlElement("ProgressMessage", typeof(ProgressInfoType))]
        [XmlElement("Start", typeof(ActionType))]
        [XmlElement("Test", typeof(TestType))]
        [XmlElement("TestResult", typeof(TestResultType))]
        [XmlElement("TestRunEvent", typeof(TestRunEventType))]
        [XmlElement("Tip", typeof(TipType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items
        {
            get { return this.itemsField; }
            set { this.itemsField = value; }
        }

        /// <summary>
        /// Gets or sets the elements In the test run tree
        /// </summary>
        [XmlElement("ItemsElementName")]
        [XmlIgnore()]
        public ItemsChoiceType1[] ItemsElementName
        {
            get { return this.itemsElementNameField; }
            set { this.itemsElementNameField = value; }
        }

        /// <summary>
        /// Gets or sets the number of current passes, to keep track of tests in case of multipass.
        /// </summary>
        [XmlAttribute()]
        public int currentPass
        {
            get { return this.currentPassField; }
            set { this.currentPassField = value; }
        }

        /// <summary>
        /// Gets or sets the test index
        /// </summary>
        [XmlAttribute()]
        public int index
        {
            get { return this.indexField; }
            set { this.indexField = value; }
        }
    }

    ///<summary>
    ///Device in PC-Doctor and its status after running hardware/connectivity test tree.
    ///</summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class DeviceType
    {
        private object locationUIDField;

        private object deviceUIDField;

        private object nameField;

        private DeviceTypeDescription descriptionField;

        private object gUIDField;

        private object oS_LocatorField;

        private object hW_LocatorField;

        private object parent_HW_GUIDField;

        private object[] child_HW_GUIDField;

        private CapabilityType deviceType1Field;

        private string friendlyGUIDField;

        private object busTypeField;

        private CapabilityType[] capabilityField;

        private object[] childBusIDField;

        private PropertyType[] propertyField;

        private TestType[] testField;

        private DeviceType[] deviceField;

        private int indexField;

        /// <summary>
        /// Gets or sets the location unique identifier.
        /// </summary>
        public object LocationUID
        {
            get { return this.locationUIDField; }
            set { this.locationUIDField = value; }
        }

        /// <summary>
        /// Gets or sets the unique device id.
        /// </summary>
        public object DeviceUID
        {
            get { return this.deviceUIDField; }
            set { this.deviceUIDField = value; }
        }

        /// <summary>
        /// Gets or sets the name of the device.
        /// </summary>
        public object Name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        /// <summary>
        /// Gets or sets the description of the device.
        /// </summary>
        public DeviceTypeDescription Description
        {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }

        /// <summary>
        /// Gets or sets the catalog GUID of the device.
        /// </summary>
        public object GUID
        {
            get { return this.gUIDField; }
            set { this.gUIDField = value; }
        }

        /// <summary>
        /// Gets or sets the OS locator.
        /// </summary>
        public object OS_Locator
        {
            get { return this.oS_LocatorField; }
            set { this.oS_LocatorField = value; }
        }

        /// <summary>
        /// Gets or sets the hardware locator.
        /// </summary>
        public object HW_Locator
        {
            get { return this.hW_LocatorField; }
            set { this.hW_LocatorField = value; }
        }

        /// <summary>
        /// Gets or sets the device's parent GUID.
        /// </summary>
        public object Parent_HW_GUID
        {
            get { return this.parent_HW_GUIDField; }
            set { this.parent_HW_GUIDField = value; }
        }

        /// <summary>
        /// Gets or sets list of child hardware GUID.
        /// </summary>
        [XmlElement("Child_HW_GUID")]
        public object[] Child_HW_GUID
        {
            get { return this.child_HW_GUIDField; }
            set { this.child_HW_GUIDField = value; }
        }

        /// <summary>
        /// Gets the device type.
        /// </summary>
        [XmlElement("DeviceType")]
        public CapabilityType DeviceType1
        {
            get { return this.deviceType1Field; }
            set { this.deviceType1Field = value; }
        }

        /// <summary>
        /// Gets or sets the friendly GUID of the device in the catalog XMLs.
        /// </summary>
        public string FriendlyGUID
        {
            get { return this.friendlyGUIDField; }
            set { this.friendlyGUIDField = value; }
        }

        /// <summary>
        /// Gets or sets the bus type.
        /// </summary>
        public object BusType
        {
            get { return this.busTypeField; }
            set { this.busTypeField = value; }
        }

        /// <summary>
        /// Gets the device capability.
        /// </summary>
        [XmlElement("Capability")]
        public CapabilityType[] Capability
        {
            get { return this.capabilityField; }
            set { this.capabilityField = value; }
        }

        /// <summary>
        /// Gets or sets the child bus unique identifier.
        /// </summary>
        [XmlElement("ChildBusID")]
        public object[] ChildBusID
        {
            get { return this.childBusIDField; }
            set { this.childBusIDField = value; }
        }

        /// <summary>
        /// Gets the device properties.
        /// </summary>
        [XmlElement("Property")]
        public PropertyType[] Property
        {
            get { return this.propertyField; }
            set { this.propertyField = value; }
        }

        /// <summary>
        /// Gets the test tree tor the current device.
        /// </summary>
        [XmlElement("Test")]
        public TestType[] Test
        {
            get { return this.testField; }
            set { this.testField = value; }
        }

        /// <summary>
        /// Gets the child devices attached to the currenct device.
        /// </summary>
        [XmlElement("Device")]
        public DeviceType[] Device
        {
            get { return this.deviceField; }
            set { this.deviceField = value; }
        }

        /// <summary>
        /// Gets or sets the index value of device.
        /// </summary>
        [XmlAttribute()]
        public int index
        {
            get { return this.indexField; }
            set { this.indexField = value; }
        }
    }

    /// <summary>
    /// Describes about device type.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class DeviceTypeDescription
    {
        private bool requiredField;

        private string valueField;

        /// <summary>
        /// Initializes a new instance of the <see cref="DeviceTypeDescription"/> class.
        /// </summary>
        public DeviceTypeDescription()
        {
            this.requiredField = false;
        }

        /// <summary>
        /// Gets or sets a value indicating whether element is required.
        /// </summary>
        [XmlAttribute()]
        [DefaultValue(false)]
        public bool @required
        {
            get { return this.requiredField; }
            set { this.requiredField = value; }
        }

        /// <summary>
        /// Gets or sets the value of device type.
        /// </summary>
        [XmlText()]
        public string Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }

    /// <summary>
    /// This class represents the CapabilityType.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class CapabilityType
    {
        private string iconField;

        private string valueField;

        /// <summary>
        /// Gets or sets the icon path of the capability.
        /// </summary>
        [XmlAttribute()]
        public string icon
        {
            get { return this.iconField; }
            set { this.iconField = value; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [XmlText(DataType = "token")]
        public string Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }

    /// <summary>
    /// <para>This class represents each test in the PC-Doctor test tree.</para>
    /// For example, the network link test.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class TestType
    {
        private string descriptionField;

        private string gUIDField;

        private string moduleGUIDField;

        private string interactiveField;

        private CapabilityType[] supportedCapabilityField;

        private string friendlyGUIDField;

        private ParameterType[] parameterField;

        private string nameField;

        private bool enabledField;

        private bool enabledFieldSpecified;

        private int indexField;

        /// <summary>
        /// Gets or sets the description of test.
        /// </summary>
        public string Description
        {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }

        /// <summary>
        /// Gets or sets the catalog unique identifier GUID for the test.
        /// </summary>
        [XmlElement(DataType = "token")]
        public string GUID
        {
            get { return this.gUIDField; }
            set { this.gUIDField = value; }
        }

        /// <summary>
        /// Gets or sets the module unique identifier.
        /// </summary>
        [XmlElement(DataType = "token")]
        public string ModuleGUID
        {
            get { return this.moduleGUIDField; }
            set { this.moduleGUIDField = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating the test either an interactive or autonomous test.
        /// </summary>
        [XmlElement(DataType = "token")]
        public string Interactive
        {
            get { return this.interactiveField; }
            set { this.interactiveField = value; }
        }

        /// <summary>
        /// Gets or sets the test capability.
        /// </summary>
        [XmlElement("SupportedCapability")]
        public CapabilityType[] SupportedCapability
        {
            get { return this.supportedCapabilityField; }
            set { this.supportedCapabilityField = value; }
        }

        /// <summary>
        /// Gets or sets the friendly guid of the device in the catalog XMLs.
        /// </summary>
        public string FriendlyGUID
        {
            get { return this.friendlyGUIDField; }
            set { this.friendlyGUIDField = value; }
        }

        /// <summary>
        /// Gets or sets the parameters of the test.
        /// </summary>
        [XmlElement("Parameter")]
        public ParameterType[] Parameter
        {
            get { return this.parameterField; }
            set { this.parameterField = value; }
        }

        /// <summary>
        /// Gets or sets the name of the test.
        /// </summary>
        [XmlAttribute(DataType = "token")]
        public string name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether test is enabled or not.
        /// </summary>
        [XmlAttribute()]
        public bool enabled
        {
            get { return this.enabledField; }
            set { this.enabledField = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether <see cref="enabled"/> has been specified.
        /// </summary>
        [XmlIgnore()]
        public bool enabledSpecified
        {
            get { return this.enabledFieldSpecified; }
            set { this.enabledFieldSpecified = value; }
        }

        /// <summary>
        /// Gets or sets the test index.
        /// </summary>
        [XmlAttribute()]
        public int index
        {
            get { return this.indexField; }
            set { this.indexField = value; }
        }
    }

    /// <summary>
    /// Represents the message box available in the xml report 
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class MessageBoxType
    {
        private string titleField;

        private string messageField;

        private DurationType timeoutField;

        private string inputField;

        private string returnField;

        private string typeField;

        private string optionField;

        private string lookAndFeelField;

        private string modalField;

        /// <summary>
        /// Gets or sets the title.
        /// </summary>
        public string Title
        {
            get { return this.titleField; }
            set { this.titleField = value; }
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        public string Message
        {
            get { return this.messageField; }
            set { this.messageField = value; }
        }

        /// <summary>
        /// Gets or sets the timeout.
        /// </summary>
        public DurationType Timeout
        {
            get { return this.timeoutField; }
            set { this.timeoutField = value; }
        }

        /// <summary>
        /// Gets or sets the input.
        /// </summary>
        public string Input
        {
            get { return this.inputField; }
            set { this.inputField = value; }
        }

        /// <summary>
        /// Gets or sets the return.
        /// </summary>
        [XmlElement(DataType = "token")]
        public string Return
        {
            get { return this.returnField; }
            set { this.returnField = value; }
        }

        /// <summary>
        /// Gets or sets the type.
        /// </summary>
        [XmlAttribute(DataType = "token")]
        public string type
        {
            get { return this.typeField; }
            set { this.typeField = value; }
        }

        /// <summary>
        /// Gets or sets the option.
        /// </summary>
        [XmlAttribute(DataType = "token")]
        public string option
        {
            get { return this.optionField; }
            set { this.optionField = value; }
        }

        /// <summary>
        /// Gets or sets the look and field.
        /// </summary>
        [XmlAttribute(DataType = "token")]
        public string lookAndFeel
        {
            get { return this.lookAndFeelField; }
            set { this.lookAndFeelField = value; }
        }

        /// <summary>
        /// Gets or sets a the value indicating modal.
        /// </summary>
        [XmlAttribute(DataType = "token")]
        public string modal
        {
            get { return this.modalField; }
            set { this.modalField = value; }
        }
    }

    /// <summary>
    /// This class represents the duration.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class DurationType
    {
        private string unitField;

        private double valueField;

        /// <summary>
        /// Gets or sets the unit. 
        /// </summary>
        [XmlAttribute()]
        public string unit
        {
            get { return this.unitField; }
            set { this.unitField = value; }
        }

        /// <summary>
        /// Gets or sets a value.
        /// </summary>
        [XmlText()]
        public double Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }

    /// <summary>
    /// This class represents to indicate that the previous test event has occurred while running the current test run.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class TestRunEventType
    {
        private TimeType timeField;

        private string messageField;

        private TipType[] tipField;

        private string keyField;

        private int eventCodeField;

        private string eventTypeField;

        /// <summary>
        /// Gets or sets the time type.
        /// </summary>
        public TimeType Time
        {
            get { return this.timeField; }
            set { this.timeField = value; }
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        public string Message
        {
            get { return this.messageField; }
            set { this.messageField = value; }
        }

        /// <summary>
        /// Gets or sets the tip type.
        /// </summary>
        [XmlElement("Tip")]
        public TipType[] Tip
        {
            get { return this.tipField; }
            set { this.tipField = value; }
        }

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        [XmlAttribute()]
        public string key
        {
            get { return this.keyField; }
            set { this.keyField = value; }
        }

        /// <summary>
        /// Gets or sets the event code.
        /// </summary>
        [XmlAttribute()]
        public int eventCode
        {
            get { return this.eventCodeField; }
            set { this.eventCodeField = value; }
        }

        /// <summary>
        /// Gets or sets the event type.
        /// </summary>
        [XmlAttribute(DataType = "token")]
        public string eventType
        {
            get { return this.eventTypeField; }
            set { this.eventTypeField = value; }
        }
    }

    /// <summary>
    /// This class represents the test run parameters.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class ParameterType
    {
        private string keyField;

        private string descriptionField;

        private string valueSourceField;

        private string[] valueField;

        private string nameField;

        private string typeField;

        /// <summary>
        /// Gets or sets the key.
        /// </summary>
        public string Key
        {
            get { return this.keyField; }
            set { this.keyField = value; }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        public string Description
        {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }

        /// <summary>
        /// Gets or sets the value source.
        /// </summary>
        public string ValueSource
        {
            get { return this.valueSourceField; }
            set { this.valueSourceField = value; }
        }

        /// <summary>
        /// Gets or sets the value.
        /// </summary>
        [XmlElement("Value")]
        public string[] Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [XmlAttribute(DataType = "token")]
        public string name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        /// <summary>
        /// Gets or sets the type of the class.
        /// </summary>
        [XmlAttribute(DataType = "token")]
        public string type
        {
            get { return this.typeField; }
            set { this.typeField = value; }
        }
    }

    /// <summary>
    /// This class represents to indicate that the test run is still running.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class PercentCompleteType
    {
        private TimeType timeField;

        private int valueField;

        /// <summary>
        /// Gets or sets the time type.
        /// </summary>
        public TimeType Time
        {
            get { return this.timeField; }
            set { this.timeField = value; }
        }

        /// <summary>
        /// Gets or sets the number of percentage complete.
        /// </summary>
        [XmlAttribute()]
        public int value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }

    /// <summary>
    /// This class represents the progress info type.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class ProgressInfoType
    {
        private TimeType timeField;

        private string messageField;

        /// <summary>
        /// Initializes a new instance of the <see cref="ProgressInfoType"/> class.
        /// </summary>
        public ProgressInfoType()
        {
        }

        /// <summary>
        /// Gets or sets the time type.
        /// </summary>
        public TimeType Time
        {
            get { return this.timeField; }
            set { this.timeField = value; }
        }

        /// <summary>
        /// Gets or sets the message.
        /// </summary>
        public string Message
        {
            get { return this.messageField; }
            set { this.messageField = value; }
        }
    }

    /// <summary>
    /// This class represents the tests type.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class TestsType
    {
        private object[] itemsField;

        private ItemsChoiceType[] itemsElementNameField;

        private int errorLimitField;

        private int passesField;

        /// <summary>
        /// Gets or sets the test run element
        /// </summary>
        [XmlElement("Aborted", typeof(ActionType))]
        [XmlElement("Aborting", typeof(ActionType))]
        [XmlElement("Description", typeof(string))]
        [XmlElement("ElapsedTime", typeof(DurationType))]
        [XmlElement("EngineShutDown", typeof(ActionType))]
        [XmlElement("Finished", typeof(ActionType))]
        [XmlElement("MaxTimeExceeded", typeof(ActionType))]
        [XmlElement("MaxTimePerPass", typeof(DurationType))]
        [XmlElement("MaxTimePerTest", typeof(DurationType))]
        [XmlElement("MinTimePerTest", typeof(DurationType))]
        [XmlElement("MissingItemForTestRun", typeof(TestsTypeMissingItemForTestRun))]
        [XmlElement("MultiPassTestRun", typeof(TestsTypeMultiPassTestRun))]
        [XmlElement("NumOfSucceededTestRuns", typeof(int))]
        [XmlElement("Pass", typeof(TestsTypePass))]
        [XmlElement("PercentComplete", typeof(PercentCompleteType))]
        [XmlElement("ProductVersion", typeof(string))]
        [XmlElement("ProgressMessage", typeof(ProgressInfoType))]
        [XmlElement("Result", typeof(TestsTypeResult))]
        [XmlElement("ScriptFile", typeof(string))]
        [XmlElement("ScriptVersion", typeof(string))]
        [XmlElement("Start", typeof(ActionType))]
        [XmlChoiceIdentifier("ItemsElementName")]
        public object[] Items
        {
            get { return this.itemsField; }
            set { this.itemsField = value; }
        }

        /// <summary>
        /// Gets or sets the test run element
        /// </summary>
        [XmlElement("ItemsElementName")]
        [XmlIgnore()]
        public ItemsChoiceType[] ItemsElementName
        {
            get { return this.itemsElementNameField; }
            set { this.itemsElementNameField = value; }
        }

        /// <summary>
        /// Gets or sets the maximum number of errors accepted during the test execution before stopping the test execution.
        /// </summary>
        [XmlAttribute()]
        public int errorLimit
        {
            get { return this.errorLimitField; }
            set { this.errorLimitField = value; }
        }

        /// <summary>
        /// Gets or sets the passes to run.
        /// </summary>
        [XmlAttribute()]
        public int passes
        {
            get { return this.passesField; }
            set { this.passesField = value; }
        }
    }

    /// <summary>
    /// This class represents missing item for test run.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class TestsTypeMissingItemForTestRun
    {
        private string[] textField;

        /// <summary>
        /// Gets or sets the text.
        /// </summary>
        [XmlText()]
        public string[] Text
        {
            get
            {
                return this.textField;
            }

            set
            {
                this.textField = value;
            }
        }
    }

    /// <summary>
    /// This class represents the test run if passed with 'MultiPass' option.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class TestsTypeMultiPassTestRun
    {
        private TestType testField;

        private DeviceType deviceField;

        private int currentPassField;

        private int totalPassField;

        private int indexField;

        /// <summary>
        /// Gets or sets the test type.
        /// </summary>
        public TestType Test
        {
            get { return this.testField; }
            set { this.testField = value; }
        }

        /// <summary>
        /// Gets or sets the device type.
        /// </summary>
        public DeviceType Device
        {
            get { return this.deviceField; }
            set { this.deviceField = value; }
        }

        /// <summary>
        /// Gets or sets the number of passes that completed.
        /// </summary>
        [XmlAttribute()]
        public int currentPass
        {
            get { return this.currentPassField; }
            set { this.currentPassField = value; }
        }

        /// <summary>
        /// Gets or sets the total number of passes.
        /// </summary>
        [XmlAttribute()]
        public int totalPass
        {
            get { return this.totalPassField; }
            set { this.totalPassField = value; }
        }

        /// <summary>
        /// Gets or sets the index of the test run passed with 'MultiPass' option.
        /// </summary>
        [XmlAttribute()]
        public int index
        {
            get { return this.indexField; }
            set { this.indexField = value; }
        }
    }

    /// <summary>
    /// This class represents the test run 'Pass'.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class TestsTypePass
    {
        private ActionType itemField;

        private ItemChoiceType itemElementNameField;

        private int valueField;

        /// <summary>
        /// Gets or sets the test run 'Pass' element.
        /// </summary>
        [XmlElement("Finished", typeof(ActionType))]
        [XmlElement("Start", typeof(ActionType))]
        [XmlChoiceIdentifier("ItemElementName")]
        public ActionType Item
        {
            get { return this.itemField; }
            set { this.itemField = value; }
        }

        /// <summary>
        /// Gets or sets the <see cref="Item"></see> element
        /// </summary>
        [XmlIgnore()]
        public ItemChoiceType ItemElementName
        {
            get { return this.itemElementNameField; }
            set { this.itemElementNameField = value; }
        }

        /// <summary>
        /// Gets or sets the number of passes that completed.
        /// </summary>
        [XmlAttribute()]
        public int value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }

    /// <summary>
    /// This class represents the result of the test run.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(AnonymousType = true, Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class TestsTypeResult
    {
        private string englishResultField;

        private string valueField;

        /// <summary>
        /// Gets or sets the result in English.
        /// </summary>
        [XmlAttribute()]
        public string EnglishResult
        {
            get { return this.englishResultField; }
            set { this.englishResultField = value; }
        }

        /// <summary>
        /// Gets or sets the value of the test run result.
        /// </summary>
        [XmlText(DataType = "token")]
        public string Value
        {
            get { return this.valueField; }
            set { this.valueField = value; }
        }
    }

    /// <summary>
    /// This class represents the version.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class VersionType
    {
        private int revisionNumberField;

        private bool revisionNumberFieldSpecified;

        private int majorNumberField;

        private bool majorNumberFieldSpecified;

        private int minorNumberField;

        private bool minorNumberFieldSpecified;

        /// <summary>
        /// Gets or sets the revision number.
        /// </summary>
        [XmlAttribute()]
        public int revisionNumber
        {
            get { return this.revisionNumberField; }
            set { this.revisionNumberField = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether revision number has been specified or not.
        /// </summary>
        [XmlIgnore()]
        public bool revisionNumberSpecified
        {
            get { return this.revisionNumberFieldSpecified; }
            set { this.revisionNumberFieldSpecified = value; }
        }

        /// <summary>
        /// Gets or sets the major revision number.
        /// </summary>
        [XmlAttribute()]
        public int majorNumber
        {
            get { return this.majorNumberField; }
            set { this.majorNumberField = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether major number has been specified or not.
        /// </summary>
        [XmlIgnore()]
        public bool majorNumberSpecified
        {
            get { return this.majorNumberFieldSpecified; }
            set { this.majorNumberFieldSpecified = value; }
        }

        /// <summary>
        /// Gets or sets the minor revision number.
        /// </summary>
        [XmlAttribute()]
        public int minorNumber
        {
            get { return this.minorNumberField; }
            set { this.minorNumberField = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the minor revision number has been specified or not.
        /// </summary>
        [XmlIgnore()]
        public bool minorNumberSpecified
        {
            get { return this.minorNumberFieldSpecified; }
            set { this.minorNumberFieldSpecified = value; }
        }
    }

    /// <summary>
    /// This class represents the software diagnostic type.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class SoftwareDiagnosticType
    {
        private string gUIDField;

        private TestResultType testResultField;

        private IssueType[] issuesField;

        private FixActionType[] fixActionsField;

        private ActionType startField;

        private ActionType abortingField;

        private ActionType abortedField;

        private ActionType finishedField;

        private string nameField;

        /// <summary>
        /// Gets or sets the catalog unique identifier GUID.
        /// </summary>
        [XmlElement(DataType = "token")]
        public string GUID
        {
            get { return this.gUIDField; }
            set { this.gUIDField = value; }
        }

        /// <summary>
        /// Gets or sets the test result.
        /// </summary>
        public TestResultType TestResult
        {
            get { return this.testResultField; }
            set { this.testResultField = value; }
        }

        /// <summary>
        /// Gets or sets the issues found.
        /// </summary>
        [XmlArrayItem("Issue", IsNullable = false)]
        public IssueType[] Issues
        {
            get { return this.issuesField; }
            set { this.issuesField = value; }
        }

        /// <summary>
        /// Gets or sets the fix actions.
        /// </summary>
        [XmlArrayItem("FixAction", IsNullable = false)]
        public FixActionType[] FixActions
        {
            get { return this.fixActionsField; }
            set { this.fixActionsField = value; }
        }

        /// <summary>
        /// Gets or sets the start action.
        /// </summary>
        public ActionType Start
        {
            get { return this.startField; }
            set { this.startField = value; }
        }

        /// <summary>
        /// Gets or sets the aborting action.
        /// </summary>
        public ActionType Aborting
        {
            get { return this.abortingField; }
            set { this.abortingField = value; }
        }

        /// <summary>
        /// Gets or sets the aborted action.
        /// </summary>
        public ActionType Aborted
        {
            get { return this.abortedField; }
            set { this.abortedField = value; }
        }

        /// <summary>
        /// Gets or sets the finished action.
        /// </summary>
        public ActionType Finished
        {
            get { return this.finishedField; }
            set { this.finishedField = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [XmlAttribute(DataType = "token")]
        public string name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }
    }

    /// <summary>
    /// This class represents the issue type.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class IssueType
    {
        private IssueDataType issueDataField;

        private string nameField;

        private string descriptionField;

        private StatusForFixActionType statusField;

        private bool statusFieldSpecified;

        /// <summary>
        /// Gets or sets the issue data.
        /// </summary>
        public IssueDataType IssueData
        {
            get { return this.issueDataField; }
            set { this.issueDataField = value; }
        }

        /// <summary>
        /// Gets or sets the name.
        /// </summary>
        [XmlAttribute()]
        public string Name
        {
            get { return this.nameField; }
            set { this.nameField = value; }
        }

        /// <summary>
        /// Gets or sets the description.
        /// </summary>
        [XmlAttribute()]
        public string Description
        {
            get { return this.descriptionField; }
            set { this.descriptionField = value; }
        }

        /// <summary>
        /// Gets or sets the status.
        /// </summary>
        [XmlAttribute()]
        public StatusForFixActionType Status
        {
            get { return this.statusField; }
            set { this.statusField = value; }
        }

        /// <summary>
        /// Gets or sets a value indicating whether <see cref="Status"/> has been specified.
        /// </summary>
        [XmlIgnore()]
        public bool StatusSpecified
        {
            get { return this.statusFieldSpecified; }
            set { this.statusFieldSpecified = value; }
        }
    }

    /// <summary>
    /// This class represents the issue data type.
    /// </summary>
    [GeneratedCode("xsd", "4.0.30319.17929")]
    [SerializableAttribute()]
    [DebuggerStepThroughAttribute()]
    [DesignerCategoryAttribute("code")]
    [XmlType(Namespace = "http://www.pc-doctor.com/2004/8/diagLogger")]
    [SuppressMessage("Style", "IDE1006:Naming Styles", Justification = "PCDR Provided")]
    public class IssueDataType
    {
        private ParameterDefinitionType[] parametersField;

        /// <summary>
        /// Gets or sets the parameters.
        /// </summary>
        [XmlArrayItem("Parameter", IsNullable = false)]
        public ParameterDefinitionType[] Parameters
        {
            get { return this.parametersField; }
            set { this.parametersField = value; }
        }
    }
}
