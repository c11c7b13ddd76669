using System.Globalization;
using System.IO;

namespace FirmUpdate
{
    /// <summary>
    /// Header of a firmware file (.upd): its first line holds the instrument models that the file fits,
    /// separated by spaces, a comma, then the firmware version (for example "ABC100A ABC200A,2.05").
    /// The rest of the file is the image.
    /// </summary>
    public class UpdFile
    {
        private string m_strModel;
        private string m_strFwversion;

        public UpdFile(string strFilePath)
        {
            string strHeader;
            using (StreamReader srFile = new StreamReader(strFilePath))
            {
                strHeader = srFile.ReadLine() ?? string.Empty;
            }

            string[] strParts = strHeader.Split(',');
            double dVersion;
            if (strParts.Length != 2 || strParts[0].Trim() == string.Empty || !double.TryParse(strParts[1], NumberStyles.Float, CultureInfo.InvariantCulture, out dVersion))
            {
                throw new InvalidDataException("The file has no firmware header.");
            }
            m_strModel = strParts[0].Trim();
            m_strFwversion = strParts[1].Trim();
        }

        public string StrModel
        {
            get { return m_strModel; }
        }

        public string StrFwversion
        {
            get { return m_strFwversion; }
        }
    }
}
