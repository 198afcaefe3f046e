// Stand-in for the maker's licence check, which can't be had here. It always refuses:
// no key, setting or caller passes it.
using System.ComponentModel;
using System.Windows.Forms;

namespace Framework
{
    public static class License
    {
        public static void Check(Control control)
        {
            throw new LicenseException(control.GetType(), control);
        }
    }
}
