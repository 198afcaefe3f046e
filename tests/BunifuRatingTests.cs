using System;
using System.Drawing;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Xunit;

namespace Bunifu.UI.WinForms.Tests
{
    public class BunifuRatingTests
    {
        private readonly BunifuRating rating = BehindLicenceCheck.Create<BunifuRating>();
        private int raised;

        public BunifuRatingTests()
        {
            rating.onValueChanged += (sender, e) => raised++;
        }

        /// <summary>
        /// Private fields are read by name, so renaming one in BunifuRating breaks these tests with
        /// a null FieldInfo.
        /// </summary>
        private PictureBox Box(string name) =>
            (PictureBox)typeof(BunifuRating).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(rating);

        private PictureBox[] Stars => Enumerable.Range(1, 5).Select(k => Box("star" + k)).ToArray();

        private void AssertFilledUpTo(int value)
        {
            for (int k = 1; k <= 5; k++)
            {
                // Assert.Same checks that each star shares the hidden source box's Image instance,
                // so a copied bitmap fails.
                Assert.Same(Box(k <= value ? "filledStar" : "emptyStar").Image, Stars[k - 1].Image);
            }
        }

        private void Click(PictureBox star) =>
            typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(star, new object[] { EventArgs.Empty });

        [Fact]
        public void ValueFillsTheStarsUpToIt()
        {
            rating.Value = 3;

            Assert.Equal(3, rating.Value);
            AssertFilledUpTo(3);
            Assert.Equal(1, raised);
        }

        [Fact]
        public void ClickingAnEmptyStarSetsItsNumberAndAFilledOneOneLess()
        {
            Click(Stars[1]);
            Assert.Equal(2, rating.Value);
            AssertFilledUpTo(2);

            // Clicking the star that is already the value lowers it by one, here from 2 to 1.
            Click(Stars[1]);
            Assert.Equal(1, rating.Value);
            AssertFilledUpTo(1);
            Assert.Equal(2, raised);
        }

        [Fact]
        public void ForeColorTintsTheStarsAndKeepsTheirFill()
        {
            rating.Value = 2;

            rating.ForeColor = Color.Red;

            AssertFilledUpTo(2);
            // Filled stars take ForeColor at full alpha and empty ones at alpha 64, while the
            // source bitmap stays white.
            Assert.Equal(Color.FromArgb(255, Color.Red).ToArgb(), ((Bitmap)Stars[0].Image).GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.FromArgb(64, Color.Red).ToArgb(), ((Bitmap)Stars[2].Image).GetPixel(0, 0).ToArgb());
            Assert.Equal(Color.White.ToArgb(), ((Bitmap)Box("filledStarSource").Image).GetPixel(0, 0).ToArgb());
        }

        [Fact]
        public void ResizingLaysOutFiveSquareStarsWithEqualGaps()
        {
            rating.Size = new Size(400, 40);

            // Width 400 minus five 40-pixel stars leaves 200, split into four gaps of 50, so the
            // stride is 90.
            Assert.Equal(new[] { 0, 90, 180, 270, 360 }, Stars.Select(star => star.Left));
            Assert.All(Stars, star => Assert.Equal(new Size(40, 40), star.Size));
        }

        [Fact]
        public void ValueOutsideZeroToFiveThrowsAndChangesNothing()
        {
            rating.Value = 2;

            Assert.Equal("Maximum rating can only be 5.", Assert.Throws<Exception>(() => rating.Value = 9).Message);
            Assert.Throws<Exception>(() => rating.Value = -1);

            Assert.Equal(2, rating.Value);
            AssertFilledUpTo(2);
            // Only the first assignment raised the event, and the rejected values raised none.
            Assert.Equal(1, raised);
        }
    }
}
