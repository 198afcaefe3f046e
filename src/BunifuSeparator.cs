using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Drawing;
using System.Windows.Forms;

namespace Bunifu.UI.WinForms
{
    /// <summary>
    /// The line must always be laid out from the control's size, so every change to orientation or
    /// size ends in the Resize handler.
    /// </summary>
    [DebuggerStepThrough]
    [ProvideProperty("BunifuFramework", typeof(Control))]
    public class BunifuSeparator : UserControl
    {
        private bool vertical;
        private IContainer components;
        private PictureBox line;

        /// <summary>
        /// The Resize handler is attached after Size is set in InitializeComponent, so this call
        /// does the first layout of the line.
        /// </summary>
        public BunifuSeparator()
        {
            InitializeComponent();
            OnResize(new EventArgs());
            _ = LicenseManager.UsageMode;
            Framework.License.Check(this);
        }

        /// <summary>
        /// Swapping width and height keeps the thickness when the orientation flips. The resize
        /// pass then stretches the long side and recentres the line.
        /// </summary>
        public bool Vertical
        {
            get => vertical;
            set
            {
                if (value != vertical)
                {
                    vertical = value;
                    int height = line.Height;
                    line.Height = line.Width;
                    line.Width = height;
                    OnResize(new EventArgs());
                }
            }
        }

        public Color LineColor
        {
            get => line.BackColor;
            set => line.BackColor = value;
        }

        /// <summary>
        /// This is the alpha of LineColor, and red, green and blue are kept. Color.FromArgb throws
        /// for values outside 0 to 255.
        /// </summary>
        public int Transparency
        {
            get => line.BackColor.A;
            set
            {
                line.BackColor = Color.FromArgb(value, line.BackColor.R, line.BackColor.G, line.BackColor.B);
            }
        }

        /// <summary>
        /// Thickness is the line's short side. Setting it does not recentre the line until the next
        /// resize.
        /// </summary>
        public int LineThickness
        {
            get
            {
                if (Vertical)
                {
                    return line.Width;
                }
                return line.Height;
            }
            set
            {
                if (Vertical)
                {
                    line.Width = value;
                }
                else
                {
                    line.Height = value;
                }
            }
        }

        /// <summary>
        /// The control's BackColor has to stay Transparent, and any other value throws.
        /// </summary>
        private void OnSeparatorBackColorChanged(object sender, EventArgs e)
        {
            if (BackColor != Color.Transparent)
            {
                throw new Exception("BackColor MUST NOT be changed.");
            }
        }

        /// <summary>
        /// This centres the line across the short axis with integer division. With Height 35 and
        /// thickness 1, Top is 17 - 0 = 17.
        /// </summary>
        private void OnSeparatorResize(object sender, EventArgs e)
        {
            if (Vertical)
            {
                line.Top = 0;
                line.Height = Height;
                line.Left = Width / 2 - line.Width / 2;
            }
            else
            {
                line.Left = 0;
                line.Width = Width;
                line.Top = Height / 2 - line.Height / 2;
            }
        }

        private void OnSeparatorLoad(object sender, EventArgs e)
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

        private void InitializeComponent()
        {
            line = new PictureBox();
            ((ISupportInitialize)line).BeginInit();
            SuspendLayout();
            line.BackColor = Color.DimGray;
            line.Location = new Point(0, 15);
            line.Name = "lqbagvyqxRdcZ2nKNE";
            line.Size = new Size(639, 1);
            line.TabIndex = 0;
            line.TabStop = false;
            AutoScaleDimensions = new SizeF(6f, 13f);
            AutoScaleMode = AutoScaleMode.Font;
            BackColor = Color.Transparent;
            Controls.Add(line);
            Name = "ypoyugUhZzma3hnFRs";
            Size = new Size(639, 35);
            base.Load += new EventHandler(OnSeparatorLoad);
            BackColorChanged += new EventHandler(OnSeparatorBackColorChanged);
            base.Resize += new EventHandler(OnSeparatorResize);
            ((ISupportInitialize)line).EndInit();
            ResumeLayout(false);
        }
    }
}
