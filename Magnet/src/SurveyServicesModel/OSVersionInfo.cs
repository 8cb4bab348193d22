/*
 * Carries five unsigned version numbers and one text field as a serializable object. The default
 * constructor fills them with zeros and a marker string, while the six-argument constructor copies
 * caller values in its own parameter order. Readers can test the marker text to tell an object
 * nobody filled in from one populated by a caller.
 */
namespace Magnet.SurveyServicesModel
{
    [System.SerializableAttribute()]
    public class OSVersionInfo
    {

        private uint dwOSVersionInfoSizeField;

        private uint dwMajorVersionField;

        private uint dwMinorVersionField;

        private uint dwBuildNumberField;

        private uint dwPlatformIdField;

        private string szCSDVersionField;


        /// <summary>
        /// Every number starts at zero and the text at "NOT SET". A check on the numbers alone
        /// cannot tell this state from a caller who really passed zeros, so the text is the field
        /// to test.
        /// </summary>
        public OSVersionInfo()
        {
            this.dwBuildNumberField = 0;
            this.dwMajorVersionField = 0;
            this.dwMinorVersionField = 0;
            this.dwOSVersionInfoSizeField = 0;
            this.dwPlatformIdField = 0;
            this.szCSDVersionField = "NOT SET";
        }

        /// <summary>
        /// Parameters run build number, major, minor, size, platform ID, then text, which is not
        /// the field declaration order. For example, new OSVersionInfo(7601, 6, 1, 0, 2, s) sets
        /// dwBuildNumber to 7601 and dwMajorVersion to 6.
        /// </summary>
        public OSVersionInfo(
            uint _dwBuildNumberField,
            uint _dwMajorVersionField,
            uint _dwMinorVersionField,
            uint _dwOSVersionInfoSizeField,
            uint _dwPlatformIdField,
            string _szCSDVersionField)
        {
            this.dwBuildNumberField = _dwBuildNumberField;
            this.dwMajorVersionField = _dwMajorVersionField;
            this.dwMinorVersionField = _dwMinorVersionField;
            this.dwOSVersionInfoSizeField = _dwOSVersionInfoSizeField;
            this.dwPlatformIdField = _dwPlatformIdField;
            this.szCSDVersionField = _szCSDVersionField;

        }

        /// <summary>
        /// The size value is stored exactly as given; nothing here computes it from the object.
        /// </summary>
        public uint dwOSVersionInfoSize
        {
            get
            {
                return this.dwOSVersionInfoSizeField;
            }
            set
            {
                this.dwOSVersionInfoSizeField = value;
            }
        }

        public uint dwMajorVersion
        {
            get
            {
                return this.dwMajorVersionField;
            }
            set
            {
                this.dwMajorVersionField = value;
            }
        }

        public uint dwMinorVersion
        {
            get
            {
                return this.dwMinorVersionField;
            }
            set
            {
                this.dwMinorVersionField = value;
            }
        }

        public uint dwBuildNumber
        {
            get
            {
                return this.dwBuildNumberField;
            }
            set
            {
                this.dwBuildNumberField = value;
            }
        }

        public uint dwPlatformId
        {
            get
            {
                return this.dwPlatformIdField;
            }
            set
            {
                this.dwPlatformIdField = value;
            }
        }

        public string szCSDVersion
        {
            get
            {
                return this.szCSDVersionField;
            }
            set
            {
                this.szCSDVersionField = value;
            }
        }
    }

}
