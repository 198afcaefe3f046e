using System;
using System.Drawing;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Bunifu.UI.WinForms.Tests
{
    public class BunifuSeparatorTests
    {
        private readonly BunifuSeparator separator = BehindLicenceCheck.Create<BunifuSeparator>();

        private PictureBox Line =>
            (PictureBox)typeof(BunifuSeparator).GetField("line", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(separator);

        [Fact]
        public void ResizingLaysTheLineAcrossAndCentresIt()
        {
            separator.Size = new Size(200, 35);

            // With height 35 and thickness 1, the top is (35 - 1) / 2 = 17 by integer division.
            Assert.Equal(new Rectangle(0, 17, 200, 1), Line.Bounds);
        }

        [Fact]
        public void VerticalTurnsTheLineAndBack()
        {
            separator.Size = new Size(200, 35);

            separator.Vertical = true;
            Assert.Equal(new Rectangle(100, 0, 1, 35), Line.Bounds);
            separator.LineThickness = 3;
            Assert.Equal(3, Line.Width);

            separator.Vertical = false;
            // The thickness of 3 carries back to horizontal, so the top is (35 - 3) / 2 = 16.
            Assert.Equal(new Rectangle(0, 16, 200, 3), Line.Bounds);
            Assert.Equal(3, separator.LineThickness);
        }

        [Fact]
        public void TransparencySetsOnlyTheAlphaOfLineColor()
        {
            separator.LineColor = Color.FromArgb(10, 20, 30);

            // Only the alpha is replaced, and the RGB 10, 20, 30 is kept.
            separator.Transparency = 100;

            Assert.Equal(Color.FromArgb(100, 10, 20, 30), separator.LineColor);
        }

        [Fact]
        public void BackColorOtherThanTransparentThrows()
        {
            // Assigning Red throws with this exact message.
            Exception error = Assert.Throws<Exception>(() => separator.BackColor = Color.Red);
            Assert.Equal("BackColor MUST NOT be changed.", error.Message);
        }
    }
}
