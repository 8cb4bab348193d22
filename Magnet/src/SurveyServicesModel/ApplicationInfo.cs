/*
 * Holds an application's name and software string as a serializable pair, set either through the
 * two-argument constructor or afterwards through the read-write properties.
 */
namespace Magnet.SurveyServicesModel {
    
    
    [System.SerializableAttribute()]
    public class ApplicationInfo {
        
        private string nameField;
        
        private string swField;

        /// <summary>
        /// Leaves both Name and Software null until they are assigned.
        /// </summary>
        public ApplicationInfo()
        { }
        
        public ApplicationInfo(string Name, string Software)
        {
            this.nameField = Name;
            this.swField = Software;
        }

        public string Name {
            get {
                return this.nameField;
            }
            set {
                this.nameField = value;
            }
        }
        
        public string Software {
            get {
                return this.swField;
            }
            set {
                this.swField = value;
            }
        }
    }
}
