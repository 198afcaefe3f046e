using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;

namespace Bunifu.UI.WinForms
{
    /// <summary>
    /// Five clickable stars whose fill follows the rating. The hidden source images are tinted into
    /// the hidden emptyStar and filledStar boxes, and the visible stars share those tinted image
    /// objects.
    /// </summary>
    [DebuggerStepThrough]
    [DefaultEvent("onValueChanged")]
    [ProvideProperty("BunifuFramework", typeof(Control))]
    public class BunifuRating : UserControl
    {
        private int ratingValue;
        private EventHandler valueChangedHandler;
        private IContainer components;
        private PictureBox star1;
        private PictureBox star2;
        private PictureBox star3;
        private PictureBox star4;
        private PictureBox star5;
        private PictureBox emptyStar;
        private PictureBox filledStar;
        private PictureBox emptyStarSource;
        private PictureBox filledStarSource;

        /// <summary>
        /// The ForeColorChanged handler is attached after ForeColor is set in InitializeComponent,
        /// so this call applies the first tint.
        /// </summary>
        public BunifuRating()
        {
            InitializeComponent();
            OnForeColorChanged(null);
            _ = LicenseManager.UsageMode;
            Framework.License.Check(this);
        }

        /// <summary>
        /// Stars are square and sized to the control height, and the gap is repeated across
        /// the four spaces. With 316 x 50, (316 - 250) / 4 = 16, so stars start at 0, 66, 132, 198
        /// and 264. A width below five heights gives a negative gap and overlapping stars.
        /// </summary>
        private void OnRatingResize(object sender, EventArgs e)
        {
            int gap = (Width - Height * 5) / 4;
            star1.Width = star2.Width = star3.Width = star4.Width = star5.Width = Height;
            star1.Height = star2.Height = star3.Height = star4.Height = star5.Height = Height;
            star2.Left = star1.Right + gap;
            star3.Left = star2.Right + gap;
            star4.Left = star3.Right + gap;
            star5.Left = star4.Right + gap;
        }

        /// <summary>
        /// Tinting always starts from the untouched source images, so repeated colour changes do
        /// not compound. Each star then takes the shared tinted image for its state.
        /// </summary>
        private void OnRatingForeColorChanged(object sender, EventArgs e)
        {
            filledStar.Image = ImageHelper.ChangeColor(filledStarSource.Image, ForeColor);
            emptyStar.Image = ImageHelper.ChangeColor(emptyStarSource.Image, ForeColor);
            if (ratingValue >= 1)
            {
                star1.Image = filledStar.Image;
            }
            else
            {
                star1.Image = emptyStar.Image;
            }

            if (ratingValue >= 2)
            {
                star2.Image = filledStar.Image;
            }
            else
            {
                star2.Image = emptyStar.Image;
            }

            if (ratingValue >= 3)
            {
                star3.Image = filledStar.Image;
            }
            else
            {
                star3.Image = emptyStar.Image;
            }

            if (ratingValue >= 4)
            {
                star4.Image = filledStar.Image;
            }
            else
            {
                star4.Image = emptyStar.Image;
            }

            if (ratingValue >= 5)
            {
                star5.Image = filledStar.Image;
            }
            else
            {
                star5.Image = emptyStar.Image;
            }
        }

        /// <summary>
        /// Setting the value redraws the stars and raises onValueChanged even when the value is
        /// unchanged. Values outside 0 to 5 throw and change nothing.
        /// </summary>
        public int Value
        {
            get => ratingValue;
            set
            {
                if (value < 0 || value > 5)
                {
                    throw new Exception("Maximum rating can only be 5.");
                }
                ratingValue = value;
                UpdateStars();
                RaiseValueChanged();
            }
        }

        private void UpdateStars()
        {
            switch (ratingValue)
            {
                case 0:
                    star1.Image = emptyStar.Image;
                    star2.Image = emptyStar.Image;
                    star3.Image = emptyStar.Image;
                    star4.Image = emptyStar.Image;
                    star5.Image = emptyStar.Image;
                    break;

                case 1:
                    star1.Image = filledStar.Image;
                    star2.Image = emptyStar.Image;
                    star3.Image = emptyStar.Image;
                    star4.Image = emptyStar.Image;
                    star5.Image = emptyStar.Image;
                    break;

                case 2:
                    star1.Image = filledStar.Image;
                    star2.Image = filledStar.Image;
                    star3.Image = emptyStar.Image;
                    star4.Image = emptyStar.Image;
                    star5.Image = emptyStar.Image;
                    break;

                case 3:
                    star1.Image = filledStar.Image;
                    star2.Image = filledStar.Image;
                    star3.Image = filledStar.Image;
                    star4.Image = emptyStar.Image;
                    star5.Image = emptyStar.Image;
                    break;

                case 4:
                    star1.Image = filledStar.Image;
                    star2.Image = filledStar.Image;
                    star3.Image = filledStar.Image;
                    star4.Image = filledStar.Image;
                    star5.Image = emptyStar.Image;
                    break;

                case 5:
                    star1.Image = filledStar.Image;
                    star2.Image = filledStar.Image;
                    star3.Image = filledStar.Image;
                    star4.Image = filledStar.Image;
                    star5.Image = filledStar.Image;
                    break;
            }
        }

        /// <summary>
        /// The Image check compares references. It works because filled stars are given the same
        /// object as filledStar.Image. Clicking a filled star sets the rating one below its Tag,
        /// and clicking an empty one sets the rating to its Tag.
        /// </summary>
        private void OnStarClick(object sender, EventArgs e)
        {
            if (((PictureBox)sender).Image == filledStar.Image)
            {
                ratingValue = int.Parse(((PictureBox)sender).Tag.ToString()) - 1;
            }
            else
            {
                ratingValue = int.Parse(((PictureBox)sender).Tag.ToString());
            }

            UpdateStars();
            RaiseValueChanged();
        }

        /// <summary>
        /// Add and remove are lock-free. The exchange retries when another thread replaced the
        /// handler between the read and the swap, so no subscription is lost.
        /// </summary>
        public event EventHandler onValueChanged
        {
            add
            {
                EventHandler current = valueChangedHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler combined = (EventHandler)Delegate.Combine(previous, value);
                    current = Interlocked.CompareExchange(ref valueChangedHandler, combined, previous);
                }
                while ((object)current != previous);
            }
            remove
            {
                EventHandler current = valueChangedHandler;
                EventHandler previous;
                do
                {
                    previous = current;
                    EventHandler remaining = (EventHandler)Delegate.Remove(previous, value);
                    current = Interlocked.CompareExchange(ref valueChangedHandler, remaining, previous);
                }
                while ((object)current != previous);
            }
        }

        /// <summary>
        /// Handlers receive null EventArgs and must not dereference it.
        /// </summary>
        private void RaiseValueChanged()
        {
            valueChangedHandler?.Invoke(this, null);
        }

        private void OnRatingLoad(object sender, EventArgs e)
        {
            if (DesignMode)
            {
                Framework.License.Check(this);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Each star's Tag is the rating its click produces. It is read with int.Parse, so it must
        /// stay a digit string.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(BunifuRating));
            star1 = new PictureBox();
            star2 = new PictureBox();
            star3 = new PictureBox();
            star4 = new PictureBox();
            star5 = new PictureBox();
            emptyStar = new PictureBox();
            filledStar = new PictureBox();
            emptyStarSource = new PictureBox();
            filledStarSource = new PictureBox();
            ((ISupportInitialize)star1).BeginInit();
            ((ISupportInitialize)star2).BeginInit();
            ((ISupportInitialize)star3).BeginInit();
            ((ISupportInitialize)star4).BeginInit();
            ((ISupportInitialize)star5).BeginInit();
            ((ISupportInitialize)emptyStar).BeginInit();
            ((ISupportInitialize)filledStar).BeginInit();
            ((ISupportInitialize)emptyStarSource).BeginInit();
            ((ISupportInitialize)filledStarSource).BeginInit();
            SuspendLayout();
            star1.BackColor = Color.Transparent;
            star1.Cursor = Cursors.Hand;
            star1.Image = (Image)resources.GetObject("r4JGf3jTCH.Image");
            star1.Location = new Point(0, 1);
            star1.Name = "XT8LPuxMMxa47mYYdd";
            star1.Size = new Size(50, 46);
            star1.SizeMode = PictureBoxSizeMode.Zoom;
            star1.TabIndex = 0;
            star1.TabStop = false;
            star1.Tag = "1";
            star1.Click += new EventHandler(OnStarClick);
            star2.BackColor = Color.Transparent;
            star2.Cursor = Cursors.Hand;
            star2.Image = (Image)resources.GetObject("cWVGzF33AE.Image");
            star2.Location = new Point(66, 1);
            star2.Name = "CXVS55tDLezohGugSC";
            star2.Size = new Size(50, 46);
            star2.SizeMode = PictureBoxSizeMode.Zoom;
            star2.TabIndex = 1;
            star2.TabStop = false;
            star2.Tag = "2";
            star2.Click += new EventHandler(OnStarClick);
            star3.BackColor = Color.Transparent;
            star3.Cursor = Cursors.Hand;
            star3.Image = (Image)resources.GetObject("S1uatV4cWX.Image");
            star3.Location = new Point(132, 1);
            star3.Name = "OeBj3RnmplMX4sxPme";
            star3.Size = new Size(50, 46);
            star3.SizeMode = PictureBoxSizeMode.Zoom;
            star3.TabIndex = 2;
            star3.TabStop = false;
            star3.Tag = "3";
            star3.Click += new EventHandler(OnStarClick);
            star4.BackColor = Color.Transparent;
            star4.Cursor = Cursors.Hand;
            star4.Image = (Image)resources.GetObject("QlAaxIf2pf.Image");
            star4.Location = new Point(198, 1);
            star4.Name = "MtjRLZ3BWlCdiggvM2";
            star4.Size = new Size(50, 46);
            star4.SizeMode = PictureBoxSizeMode.Zoom;
            star4.TabIndex = 3;
            star4.TabStop = false;
            star4.Tag = "4";
            star4.Click += new EventHandler(OnStarClick);
            star5.BackColor = Color.Transparent;
            star5.Cursor = Cursors.Hand;
            star5.Image = (Image)resources.GetObject("OeMacCD0LG.Image");
            star5.Location = new Point(264, 1);
            star5.Name = "ZsdLFGfzrMCG1Vy9Pb";
            star5.Size = new Size(50, 46);
            star5.SizeMode = PictureBoxSizeMode.Zoom;
            star5.TabIndex = 4;
            star5.TabStop = false;
            star5.Tag = "5";
            star5.Click += new EventHandler(OnStarClick);
            emptyStar.Cursor = Cursors.Hand;
            emptyStar.Image = (Image)resources.GetObject("H9paHZMg2m.Image");
            emptyStar.Location = new Point(44, 46);
            emptyStar.Name = "FMdjphTGctGqcELOnr";
            emptyStar.Size = new Size(82, 36);
            emptyStar.SizeMode = PictureBoxSizeMode.Zoom;
            emptyStar.TabIndex = 6;
            emptyStar.TabStop = false;
            emptyStar.Tag = "0";
            emptyStar.Visible = false;
            filledStar.Cursor = Cursors.Hand;
            filledStar.Image = (Image)resources.GetObject("HXQaqsV9hn.Image");
            filledStar.Location = new Point(-22, 46);
            filledStar.Name = "u5q8qiCidJEWc0MKoH";
            filledStar.Size = new Size(82, 36);
            filledStar.SizeMode = PictureBoxSizeMode.Zoom;
            filledStar.TabIndex = 5;
            filledStar.TabStop = false;
            filledStar.Tag = "4";
            filledStar.Visible = false;
            emptyStarSource.Cursor = Cursors.Hand;
            emptyStarSource.Image = (Image)resources.GetObject("KWCaP72RRA.Image");
            emptyStarSource.Location = new Point(122, 51);
            emptyStarSource.Name = "COBlWucpLt3d3hWIKu";
            emptyStarSource.Size = new Size(82, 36);
            emptyStarSource.SizeMode = PictureBoxSizeMode.Zoom;
            emptyStarSource.TabIndex = 8;
            emptyStarSource.TabStop = false;
            emptyStarSource.Tag = "5";
            emptyStarSource.Visible = false;
            filledStarSource.Cursor = Cursors.Hand;
            filledStarSource.Image = (Image)resources.GetObject("rolaZRhq1Y.Image");
            filledStarSource.Location = new Point(44, 58);
            filledStarSource.Name = "mdf0LgH9cw4TGto9dP";
            filledStarSource.Size = new Size(82, 36);
            filledStarSource.SizeMode = PictureBoxSizeMode.Zoom;
            filledStarSource.TabIndex = 7;
            filledStarSource.TabStop = false;
            filledStarSource.Tag = "4";
            filledStarSource.Visible = false;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(emptyStarSource);
            Controls.Add(filledStarSource);
            Controls.Add(emptyStar);
            Controls.Add(filledStar);
            Controls.Add(star5);
            Controls.Add(star4);
            Controls.Add(star3);
            Controls.Add(star2);
            Controls.Add(star1);
            ForeColor = Color.SeaGreen;
            Name = "apRNqqObqa9Iy0RQgV";
            Size = new Size(316, 50);
            base.Load += new EventHandler(OnRatingLoad);
            ForeColorChanged += new EventHandler(OnRatingForeColorChanged);
            base.Resize += new EventHandler(OnRatingResize);
            ((ISupportInitialize)star1).EndInit();
            ((ISupportInitialize)star2).EndInit();
            ((ISupportInitialize)star3).EndInit();
            ((ISupportInitialize)star4).EndInit();
            ((ISupportInitialize)star5).EndInit();
            ((ISupportInitialize)emptyStar).EndInit();
            ((ISupportInitialize)filledStar).EndInit();
            ((ISupportInitialize)emptyStarSource).EndInit();
            ((ISupportInitialize)filledStarSource).EndInit();
            ResumeLayout(false);
        }
    }
}
