/*
 * Holds one file entry in a filter result, with a flag for whether it is chosen.
 */
using System.Windows.Forms;
using System.Management;

namespace Analysis
{
    public class FilterResult
    {
        public bool Choised;
        public FileInfoWithIcon ficon;

        public FilterResult()
        {
        }

    }
}
