/*
 * Holds the descriptive strings for one device (name, ID, serial number, model, type, firmware
 * version and hardware revision) as a serializable record. Values arrive either all at once
 * through the seven-argument constructor or one at a time through the property setters. Neither
 * path validates or normalizes them, so a consumer must handle null or empty values itself.
 */
namespace Magnet.SurveyServicesModel {
    
    
    [System.SerializableAttribute()]
    public class DeviceInfo {
        
        private string nameField;
        
        private string deviceIDField;
        
        private string snField;

        private string DeviceModelField;

        private string DeviceTypeField;

        private string FWVersionField;

        private string HWRevisionField;

        /// <summary>
        /// Every field stays null until its property is set.
        /// </summary>
        public DeviceInfo()
        { }
        
        /// <summary>
        /// Arguments bind by position in the order Name, DeviceID, SN, DeviceModel, DeviceType,
        /// FWVersion, HWRevision; because all seven are strings, swapping two still compiles, so
        /// call sites must keep this order.
        /// </summary>
        public DeviceInfo(string Name, string DeviceID, string SN, string DeviceModel, string DeviceType, string FWVersion, string HWRevision )
        {
            this.nameField = Name;
            this.deviceIDField = DeviceID;
            this.snField = SN;
            this.DeviceModelField = DeviceModel;
            this.DeviceTypeField = DeviceType;
            this.FWVersionField = FWVersion;
            this.HWRevisionField = HWRevision;
        }

        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string DeviceID {
            get {
                return this.deviceIDField;
            }
            set {
                this.deviceIDField = value;
            }
        }
        
        public string SN {
            get {
                return this.snField;
            }
            set {
                this.snField = value;
            }
        }

        /// <summary>
        /// The last four properties use capitalized backing field names, unlike the first three,
        /// but each property still reads and writes exactly one field.
        /// </summary>
        public string DeviceModel
        {
            get
            {
                return this.DeviceModelField;
            }
            set
            {
                this.DeviceModelField = value;
            }
        }

        public string DeviceType
        {
            get
            {
                return this.DeviceTypeField;
            }
            set
            {
                this.DeviceTypeField = value;
            }
        }

        public string FWVersion
        {
            get
            {
                return this.FWVersionField;
            }
            set
            {
                this.FWVersionField = value;
            }
        }

        public string HWRevision
        {
            get
            {
                return this.HWRevisionField;
            }
            set
            {
                this.HWRevisionField = value;
            }
        }
    }
}
