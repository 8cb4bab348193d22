/*
 * A list view row for one file. The text is the file's name and extension joined by a dot, and the
 * second column is the transfer date and time in short form. Clone builds a new row from the same
 * file info.
 */
using System.Windows.Forms;
using Magnet.BasicServicesModel;

namespace EntService
{
    public class MagnetFileInfoItem : ListViewItem
    {

        /// <summary>
        /// This property holds file info
        /// </summary>
        public MagnetFileInfo Mfi;

        public MagnetFileInfoItem(MagnetFileInfo mfi)
        {
            Mfi = mfi;
            Text = ToString();

            this.SubItems.Add(mfi.TransferDate.ToShortDateString() + " " + mfi.TransferDate.ToShortTimeString());
        }

        public override string ToString()
        {
            // For example, "report" and "pdf" give "report.pdf". An empty extension leaves a
            // trailing dot.
            return (Mfi.Name + "." + Mfi.Extension);
        }

        public override object Clone()
        {
            return new MagnetFileInfoItem(Mfi);
        }
    }
}
