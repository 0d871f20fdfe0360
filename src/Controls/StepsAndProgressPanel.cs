/*
 * Shows a row of test steps as icons along a dotted line, each with a numbered label, and changes
 * each icon as a step starts, passes or fails. Step names and statuses live in testsControl, and
 * DrawIconsAndLabels builds the icons in pictures from it so they match it by index. Callers set
 * Tests, call Draw, then report progress with ShowStartTest and ShowFinishTest, which track the
 * expected step in currentTestIndex. Reset returns every step to pending without rebuilding the
 * controls.
 */
using Ralveto.Properties;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;

namespace Ralveto.Controls
{

    public class StepsAndProgressPanel : Panel
    {

        /// <summary>
        /// Icons in step order; index i belongs to testsControl[i] once DrawIconsAndLabels has run.
        /// </summary>
        private List<PictureBox> pictures;
        /// <summary>
        /// Step name and status pairs; a tuple cannot be changed, so a status change replaces the
        /// whole entry.
        /// </summary>
        private List<Tuple<string, StepStatus>> testsControl;
        /// <summary>
        /// Horizontal distance between step icons, set on each rebuild from the width and the step
        /// count.
        /// </summary>
        private int spaceBetweenElements;
        /// <summary>
        /// Width kept free at the right end, and also the widest the last label may be.
        /// </summary>
        private int lastElementPadding;
        /// <summary>
        /// Left margin for the header, the first icon and the progress line.
        /// </summary>
        private int horizontalOffset;
        /// <summary>
        /// Index of the step that ShowStartTest expects next.
        /// </summary>
        private int currentTestIndex;
        private readonly ToolTip toolTip = new ToolTip();

        /// <summary>
        /// spaceBetweenElements stays 0 until the first rebuild.
        /// </summary>
        public StepsAndProgressPanel()
        {

            BackColor = Color.Transparent;
            pictures = new List<PictureBox>();
            testsControl = new List<Tuple<string, StepStatus>>();
            lastElementPadding = 80;            
            horizontalOffset = 10;            
            currentTestIndex = 0;

        }

        /// <summary>
        /// Assigning a new list resets every step to Pending and the expected step to the first one,
        /// but does not rebuild the icons. Call Draw afterwards so that pictures has the same count.
        /// </summary>
        public List<string> Tests {

            // Builds a new list of names, so changing the returned list does not touch the panel.
            get {

                List<string> items = new List<string>();

                for (int i = 0; i < testsControl.Count; i++) {

                    items.Add(testsControl[i].Item1);

                }

                return items;

            }

            set {

                this.testsControl.Clear();

                this.currentTestIndex = 0;

                for (int j = 0; j < value.Count; j++) {

                    this.testsControl.Add(new Tuple<string, StepStatus>(value[j], StepStatus.Pending));

                }

            }

        }

        /// <summary>
        /// Acts only when test is the expected step, and any other name is ignored; the index does
        /// not move until the step finishes.
        /// </summary>
        public void ShowStartTest(string test)
        {
            if (this.testsControl[currentTestIndex].Item1.Equals(test)) {

                this.pictures[currentTestIndex].Image = Resources.step_working;

                testsControl[currentTestIndex] = new Tuple<string, StepStatus>(testsControl[currentTestIndex].Item1, StepStatus.Working);

            }

        }

        /// <summary>
        /// Looks the step up by name, taking the first match if names repeat, so steps may finish
        /// out of order. For steps A, B and C, finishing B sets the index to 1, marks that icon,
        /// then moves the index to 2 so that ShowStartTest("C") matches next. An unknown name makes
        /// First throw before anything is assigned, and the empty catch leaves all state unchanged.
        /// </summary>
        public void ShowFinishTest(string test, bool pass)
        {

            try {

                this.currentTestIndex = this.testsControl.IndexOf(this.testsControl.First(x => x.Item1 == test));

                if (this.testsControl[currentTestIndex].Item1.Equals(test)) {

                    this.pictures[currentTestIndex].Image = pass ? Resources.step_pass : Resources.step_failed;

                    this.testsControl[currentTestIndex] = pass ? new Tuple<string, StepStatus>(testsControl[currentTestIndex].Item1, StepStatus.Success) : new Tuple<string, StepStatus>(testsControl[currentTestIndex].Item1, StepStatus.Fail);

                    this.currentTestIndex++;
                }

            } catch (Exception) { }

        }

        /// <summary>
        /// Keeps the names and the icon controls, but sets every icon and status back to pending
        /// and expects the first step again.
        /// </summary>
        public void Reset()
        {

            foreach (PictureBox i in this.pictures) {

                i.Image = Resources.step_pending;

            }

            SetTestControl();

            currentTestIndex = 0;

        }

        private void SetTestControl()
        {

            for (int i = 0; i < testsControl.Count; i++) {

                testsControl[i] = new Tuple<string, StepStatus>(testsControl[i].Item1, StepStatus.Pending);

            }

        }

        protected override void OnPaint(PaintEventArgs e)
        {

            base.OnPaint(e);

            DrawProgressLine();

        }

        /// <summary>
        /// Rebuilds the icons and labels so that their spacing follows the new width.
        /// </summary>
        protected override void OnSizeChanged(EventArgs e)
        {

            base.OnSizeChanged(e);

            this.DrawIconsAndLabels();

        }

        /// <summary>
        /// Lays black at alpha 50 over the base background, then draws a border one pixel inside
        /// the right and bottom edges so it falls within the client area.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {

            base.OnPaintBackground(e);

            using (SolidBrush backGroundBrush = new SolidBrush(Color.FromArgb(50, 0, 0, 0))) {

                e.Graphics.FillRectangle(backGroundBrush, this.ClientRectangle);

            }            

            using (Pen borderPen = new Pen(Color.FromArgb(150, 0, 0, 0))) {

                e.Graphics.DrawRectangle(borderPen, 0, 0, ClientSize.Width - 1, ClientSize.Height - 1);

            }

        }

        public void Draw()
        {

            this.DrawIconsAndLabels();

        }

        private void DrawIconsAndLabels()
        {

            // Removes and disposes the header, icons and labels, with the labels' fonts, before
            // building them again, so repeated calls do not stack controls.
            foreach (Control control in this.Controls.Cast<Control>().ToList()) {

                if (control is Label)
                    control.Font.Dispose();

                control.Dispose();

            }

            this.Controls.Clear();

            this.pictures.Clear();

            this.DrawHeaderLabel();

            // With a Width of 400 and four steps, the spacing is (400 - 10 - 80) / 3 = 103, which
            // places icons at x 10, 113, 216 and 319. A single step gets spacing 0, which also
            // avoids dividing by zero.
            if (testsControl.Count > 1) {
                spaceBetweenElements = (this.Width - horizontalOffset - lastElementPadding) / (testsControl.Count - 1);
            } else {
                spaceBetweenElements = 0;
            }
            

            // Each step adds its icon and then its label, and each is given the step name as Tag,
            // which the hover tooltip reads.
            for (int i = 0; i < testsControl.Count; i++) {

                this.pictures.Add(this.GetIcon(i));

                this.Controls.Add(this.pictures[i]);

                this.Controls[this.Controls.Count - 1].Tag = testsControl[i].Item1;

                this.Controls.Add(this.GetLabel(i));

                this.Controls[this.Controls.Count - 1].Tag = testsControl[i].Item1;

            }

            // This loop also covers the header label, whose Tag is null, so it gets no tooltip.
            foreach (Control control in this.Controls) {

                control.MouseHover += StepsAndProgressPanel_MouseHover;

            }

        }

        private void StepsAndProgressPanel_MouseHover(object sender, System.EventArgs e)
        {

            // One ToolTip serves every hover.
            toolTip.SetToolTip(sender as Control, (sender as Control).Tag?.ToString());

        }

        /// <summary>
        /// The tooltip is not in Controls, so it is released here.
        /// </summary>
        protected override void Dispose(bool disposing)
        {

            if (disposing)
                toolTip.Dispose();

            base.Dispose(disposing);

        }

        private void DrawProgressLine()
        {

            // With no steps, no line is drawn.
            if (testsControl.Count == 0)
                return;

            using (Pen p = new Pen(Color.LightSlateGray))
            using (Graphics g = this.CreateGraphics()) {

                p.DashStyle = DashStyle.Dot;

                // The line runs at y 38, across the 18-pixel icons placed at y 30, and stops at
                // Width + 10 - 80; for a Width of 400 that is x 330.
                g.DrawLine(p, new Point(horizontalOffset, 38), new Point(this.Width + horizontalOffset - lastElementPadding, 38));

            }

        }

        private void DrawHeaderLabel()
        {

            var lblProgress = new Label();

            lblProgress.Location = new Point(horizontalOffset, 4);

            lblProgress.Name = "lblTstheader";

            lblProgress.Font = new Font("Consolas", 8.5f, FontStyle.Regular, GraphicsUnit.Point, 0);

            lblProgress.Text = "Test Progress:";

            lblProgress.ForeColor = Color.White;

            lblProgress.AutoSize = true;

            this.Controls.Add(lblProgress);

        }

        private Label GetLabel(int position)
        {

            var lblProgress = new Label();

            // The label sits under its icon at y 47 and shows a 1-based number before the name, as
            // in 1.Name.
            lblProgress.Location = new Point(horizontalOffset + (position * spaceBetweenElements), 47);

            lblProgress.Name = "lblTst" + testsControl[position].Item1;

            lblProgress.Text = String.Format("{0}.{1}", position + 1, testsControl[position].Item1);

            lblProgress.Font = new Font("Consolas", 7.7f, FontStyle.Regular, GraphicsUnit.Point, 0);

            lblProgress.ForeColor = Color.WhiteSmoke;

            // Each label is capped to one 12-pixel line no wider than the gap to the next icon,
            // and the last one uses the right-hand padding instead.
            if (position == (testsControl.Count - 1)) {

                lblProgress.MaximumSize = new Size(lastElementPadding, 12);                

            } else {

                lblProgress.MaximumSize = new Size(spaceBetweenElements, 12);

            }           

            return lblProgress;

        }

        private PictureBox GetIcon(int position)
        {

            // Every new icon starts pending, and its name carries the step index rather than the
            // step name.
            PictureBox progressPic = new PictureBox {

                BackColor = Color.Transparent,
                Image = Resources.step_pending,
                Location = new Point(horizontalOffset + (position * spaceBetweenElements), 30),
                Name = "pbProgress" + position.ToString(),
                Size = new Size(18, 18),
                SizeMode = PictureBoxSizeMode.CenterImage

            };

            return progressPic;

        }

        private enum StepStatus
        {

            Working,
            Success,
            Fail,
            Pending

        }

    }

}
