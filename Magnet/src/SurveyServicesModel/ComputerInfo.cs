/*
 * Holds a computer's machine ID, type and serial number as a serializable record; the values come
 * in either through the three-argument constructor or later through the setters, with no checks on
 * any of them.
 */
namespace Magnet.SurveyServicesModel {
    
    
    [System.SerializableAttribute()]
    public class ComputerInfo {
        
        private string machineIDField;
        
        private string typeField;
        
        private string snField;

        /// <summary>
        /// All three values stay null until they are set.
        /// </summary>
        public ComputerInfo()
        { }
        
        /// <summary>
        /// Arguments are stored as given, so null or empty strings pass through unchanged.
        /// </summary>
        public ComputerInfo(string MachineID, string Type, string SN)
        {
            this.machineIDField = MachineID;
            this.typeField = Type;
            this.snField = SN;
        }

        public string MachineID {
            get {
                return this.machineIDField;
            }
            set {
                this.machineIDField = value;
            }
        }
        
        public string Type {
            get {
                return this.typeField;
            }
            set {
                this.typeField = value;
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
    }
}
