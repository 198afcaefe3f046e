using System.Drawing;
using System.Windows.Forms;
using Bunifu.UI.WinForms;

namespace Example
{
    internal static class Program
    {
        private static void Main()
        {
            Form form = new Form { Text = "Example", ClientSize = new Size(340, 110) };
            BunifuRating rating = new BunifuRating { Location = new Point(10, 10), Value = 3 };
            // The handler reads rating.Value, not the event args, so the title shows the value
            // after the change.
            rating.onValueChanged += (sender, e) => form.Text = "Rating: " + rating.Value;
            form.Controls.Add(rating);
            form.Controls.Add(new BunifuSeparator { Location = new Point(10, 70), Size = new Size(316, 35) });
            Application.Run(form);
        }
    }
}
