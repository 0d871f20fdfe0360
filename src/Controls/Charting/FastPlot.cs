/*
 * Draws one data series as a line graph inside a padded chart area, with axis labels, grid lines,
 * a title, optional mean and variance text and a hover readout. DrawCurve stores the series and
 * the axis ranges, invalidates and forces a repaint. OnPaint then draws the title and statistics,
 * renders both axes, whose grid-painting events call back here to draw labels and grid lines, and
 * finally draws the clipped curve. The chart area changes only on resize, and the shared flag
 * isBorderAreaInvalid lets each painter skip margin text when only the plot is repainted.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Drawing.Drawing2D;
using System.Linq;
using System.Windows.Forms;
using Ralveto.Controls.Charting.Events;

namespace Ralveto.Controls.Charting
{
    public class FastPlot : Control
    {
        #region Events
        
        public event EventHandler ChartPainted;

        public event MouseDownCoordinatesEventHandler MouseDownCoordinates;
        #endregion

        #region Members

        /// <summary>
        /// Lower and upper bounds for the margin in UpdateChartArea. The margin is 20% of the
        /// client size, clamped between these two values.
        /// </summary>
        protected int graphPadding;
        protected int graphMaxPadding;
        private Axis xAxis;
        private Axis yAxis;
        private Color altBackColor = SystemColors.Control;
        private Color gridClr;
        /// <summary>
        /// chartArea is set only by UpdateChartArea. meanArea and varianceArea are set while
        /// painting and reused by DrawCurve to invalidate the statistics text.
        /// </summary>
        private RectangleF chartArea,meanArea,varianceArea;
        /// <summary>
        /// This is the enumerable last given to DrawCurve, and null means nothing is plotted. It is
        /// enumerated again on every paint, statistic and mouse lookup.
        /// </summary>
        private IEnumerable<PointF> serie = null;
        /// <summary>
        /// Recomputed at the start of each OnPaint. It is true when the clip reaches outside
        /// chartArea, so labels, title and readout in the margins must be drawn.
        /// </summary>
        private bool isBorderAreaInvalid;
        /// <summary>
        /// Screen-space points from the last RenderCurve, in the same order as serie, so an index
        /// found here selects the matching data point.
        /// </summary>
        private PointF[] dataPoints;

        /// <summary>
        /// Data values under the pointer from the last recorded mouse move. OnMouseDown reports
        /// these as well. They start at (0,0).
        /// </summary>
        private Tuple<float,float> lastMousePositionValues = new Tuple<float, float>(0,0);
        /// <summary>
        /// Pixel position of that move. It stays null until the first recorded move, which
        /// DrawXYMousePosition checks.
        /// </summary>
        private Tuple<int,int> lastMouseCoordinates;
        private bool showMouseXYPosition;
        private bool showVariance;
        private bool showMean;
        private bool isMouseHover;
        #endregion

        #region Constructors

        /// <summary>
        /// Class Constructor.
        /// </summary>
        public FastPlot()
        {
            // With UserPaint, AllPaintingInWmPaint and double buffering, OnPaintBackground and
            // OnPaint draw everything into one buffer. ResizeRedraw repaints the whole control
            // after each resize.
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw |
                     ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);
            this.GraphPadding = 20;
            this.graphMaxPadding = 70;
            // X runs along direction (1,0), to the right. Y runs along (0,-1), up the screen,
            // because screen Y grows downward. Both setters also hook up the grid-painting
            // handlers.
            this.XAxis = new Axis(1, 0);
            this.YAxis = new Axis(0, -1);
            gridClr = Color.DimGray;
    
        }

        #endregion

        #region Overridden Properties

        [Browsable(false)]
        public override Image BackgroundImage
        {
            get { return null; }
            set { /* because we don't want to propagate it to chart controls */ }
        }

        [Browsable(false)]
        public override ImageLayout BackgroundImageLayout
        {
            get { return ImageLayout.None; }
            set { /* because we don't want to propagate it to chart controls */ }
        }

        /// <summary>
        /// Declared without override, so it hides the base property: only code that uses a FastPlot
        /// reference sees Inherit.
        /// </summary>
        [Browsable(false)]
        public RightToLeft RightToLeft
        {
            get { return RightToLeft.Inherit; }
            set { /* because we don't want to propagate it to chart controls */ }
        }
        #endregion

        #region Properties

        [Browsable(true)]
        [DefaultValue(20)]
        [Category("Appearance")]
        [Description("Graph Padding.")]
        public int GraphPadding
        {
            get { return this.graphPadding; }
            set { this.graphPadding = value; }
        }

        [Browsable(true)]
        [DefaultValue(70)]
        [Category("Appearance")]
        [Description("Maximum Graph Padding.")]
        public int GraphMaxPadding
        {
            get { return this.graphMaxPadding; }
            set { this.graphMaxPadding = value; }
        }


        /// <summary>
        /// Horizontal Axis.
        /// </summary>
        [Browsable(true)]
        [Category("Axes")]
        [Description("Horizontal Axis.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Axis XAxis
        {
            get { return this.xAxis; }
            // Unsubscribes from the previous axis before subscribing to the new one, so a replaced
            // axis no longer draws through this control. The value must be non-null.
            set
            {
                if (this.xAxis != null)
                    this.xAxis.OnGridPainting -= xAxis_OnGridPainting;

                this.xAxis = value;

                this.xAxis.OnGridPainting += xAxis_OnGridPainting;
            }
        }

        /// <summary>
        /// Vertical Axis.
        /// </summary>
        [Browsable(true)]
        [Category("Axes")]
        [Description("Vertical Axis.")]
        [DesignerSerializationVisibility(DesignerSerializationVisibility.Content)]
        public Axis YAxis
        {
            get { return this.yAxis; }
            set
            {
                if (this.yAxis != null)
                    this.yAxis.OnGridPainting -= yAxis_OnGridPainting;
                this.yAxis = value;
                this.yAxis.OnGridPainting += yAxis_OnGridPainting;
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof(SystemColors), "Control")]
        [Category("Appearance")]
        [Description("Secondary color used for drawing the background with gradient.")]
        public Color AlternateBackColor
        {
            get { return this.altBackColor; }
            set
            {
                this.altBackColor = value;
            }
        }

        [Browsable(true)]
        [DefaultValue(typeof (Color), "DimGray")]
        [Category("Appearance")]
        [Description("Grid color.")]
        public Color GridColor
        {
            get { return this.gridClr; }
            set
            {
                this.gridClr = value;
            }
        }

        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Appearance")]
        [Description("Show the value of X and Y axis when moving mouse over image.")]
        public bool ShowMouseXYPosition
        {
            get
            {
                return showMouseXYPosition;
            }

            set
            {
                showMouseXYPosition = value;
            }
        }

        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Appearance")]
        [Description("Show the variance for the current plot")]
        public bool ShowVariance
        {
            get
            {
                return showVariance;
            }

            set
            {
                showVariance = value;
            }
        }

        [Browsable(true)]
        [DefaultValue(false)]
        [Category("Appearance")]
        [Description("Show the mean for the current plot")]
        public bool ShowMean
        {
            get
            {
                return showMean;
            }

            set
            {
                showMean = value;
            }
        }
        #endregion

        #region Private Methods

        /// <summary>
        /// The X axis raises this for each grid position during Render. A label is drawn only when
        /// the margins are being repainted. It is centred in a box one division wide below the
        /// position, reaching down to graphPadding from the bottom. For example, a width of 400
        /// with 8 divisions gives xStep 50, so a tick at X=120 labels the span from 95 to 145.
        /// </summary>
        void xAxis_OnGridPainting(object sender, AxisGridPaintEventArgs e)
        {
            float xStep = chartArea.Width / xAxis.NumberOfDivision;
            if (this.isBorderAreaInvalid)
            {
                RectangleF rec = new RectangleF(e.Position.X - xStep / 2, e.Position.Y,
                                                   xStep, this.ClientRectangle.Bottom - chartArea.Bottom - graphPadding);
                using (Font f = new Font(this.Font.FontFamily, this.Font.SizeInPoints))
                {
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;
                        e.Graphics.DrawString(e.Label, f, e.Brush, rec, format);
                    }
                }
            }

            // Positions within half a step of the left edge get no grid line, which keeps a line
            // off the Y axis. The pen belongs to the axis, so its colour is restored after
            // drawing.
            if (e.Position.X > chartArea.Left + xStep / 2)
            {
                Color original = e.Pen.Color;
                e.Pen.Color = gridClr;
                e.Graphics.DrawLine(e.Pen, e.Position.X, e.Position.Y, e.Position.X, chartArea.Top);
                e.Pen.Color = original;
            }
        }

        /// <summary>
        /// Same as the X handler, but the label box sits left of the chart. For a tick at
        /// chartArea.Left the box starts at graphPadding and is chartArea.Left - graphPadding wide,
        /// one division tall, centred on the tick.
        /// </summary>
        void yAxis_OnGridPainting(object sender, AxisGridPaintEventArgs e)
        {
            float yStep = chartArea.Height / yAxis.NumberOfDivision;
            if (this.isBorderAreaInvalid)
            {
                RectangleF rec = new RectangleF(e.Position.X - chartArea.Left + graphPadding, e.Position.Y - yStep / 2,
                                                  chartArea.Left - graphPadding, yStep);
                using (Font f = new Font(this.Font.FontFamily, this.Font.SizeInPoints))
                {
                    using (StringFormat format = new StringFormat())
                    {
                        format.Alignment = StringAlignment.Center;
                        format.LineAlignment = StringAlignment.Center;
                        e.Graphics.DrawString(e.Label, f, e.Brush, rec, format);
                    }
                }
            }

            // Skips positions within half a step of the bottom edge, so no grid line covers the X
            // axis.
            if (e.Position.Y < chartArea.Bottom - yStep / 2)
            {
                Color original = e.Pen.Color;
                e.Pen.Color = gridClr;
                e.Graphics.DrawLine(e.Pen, e.Position.X, e.Position.Y, chartArea.Right, e.Position.Y);
                e.Pen.Color = original;
            }
        }

        /// <summary>
        /// Draws the control's Text right-aligned in the band between the top padding and the
        /// chart, but only when margins are being repainted.
        /// </summary>
        void DrawChartTitle(Graphics gUnit)
        {
            if (!this.isBorderAreaInvalid)
                return;

            RectangleF titleArea = new RectangleF(chartArea.Left, this.ClientRectangle.Top + graphPadding,
                chartArea.Width, chartArea.Top - graphPadding);
            using (Brush b = new SolidBrush(this.ForeColor))
            {
                using (StringFormat format = new StringFormat())
                {
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Far;

                    gUnit.DrawString(this.Text, this.Font, b, titleArea, format);
                }
            }
        }

        /// <summary>
        /// Shows the mean of the Y values, or 0 with no series, in a 300-pixel-wide band starting 5
        /// pixels above the title band. meanArea is kept so that DrawCurve can invalidate this text
        /// later.
        /// </summary>
        void DrawMean(Graphics gUnit)
        {
            if(!this.showMean)
                return;
            meanArea =
                new RectangleF(chartArea.Left, this.ClientRectangle.Top + graphPadding - 5,
                    300, chartArea.Top - graphPadding);
            using (Brush b = new SolidBrush(this.ForeColor))
            {
                using (StringFormat format = new StringFormat())
                {
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Near;

                    float mean = this.serie != null ? this.serie.Average(c => c.Y) : 0;

                    if (showMean)
                    {
                        gUnit.DrawString($"Mean Y: {mean:0.000}", this.Font, b, meanArea, format);
                    }
                    else
                    {
                        gUnit.DrawString(string.Empty, this.Font, b, varianceArea, format);
                    }
                }
            }
        }

        /// <summary>
        /// varianceArea is set on every paint, even with ShowVariance off, so DrawCurve always has
        /// a region to invalidate. Its band starts 15 pixels below the mean band.
        /// </summary>
        void DrawVariance(Graphics gUnit)
        {
            varianceArea =
                new RectangleF(chartArea.Left, this.ClientRectangle.Top + graphPadding + 10,
                    300, chartArea.Top - graphPadding);
            using (Brush b = new SolidBrush(this.ForeColor))
            {
                using (StringFormat format = new StringFormat())
                {
                    format.LineAlignment = StringAlignment.Center;
                    format.Alignment = StringAlignment.Near;

                    var variance = this.serie != null ? this.GetVariance() : 0;

                    if (showVariance)
                    {
                        gUnit.DrawString($"Variance Y: {variance:0.000}", this.Font, b, varianceArea, format);
                    }
                    else
                    {
                        gUnit.DrawString(string.Empty, this.Font, b, varianceArea, format);
                    }
                }
            }
        }

        /// <summary>
        /// Runs after the graphics state is restored, so the readout is not clipped to the chart.
        /// The box sits 10 pixels right of and 10 pixels above the pointer and is 5 pixels wide per
        /// character. For example, "X = 1.000, Y= 2.000" has 19 characters, giving 95 pixels.
        /// </summary>
        void DrawXYMousePosition(Graphics gUnit)
        {
            // No readout is drawn before a mouse move has placed one.
            if (!this.isMouseHover || !this.showMouseXYPosition || this.lastMouseCoordinates == null)
                return;

            // OnMouseMove invalidates the whole client area, which includes margin, so this check
            // passes after a move.
            if(!this.isBorderAreaInvalid)
                return;
            
            string xYPosition = $"X = {lastMousePositionValues.Item1:0.000}, Y= {lastMousePositionValues.Item2:0.000}";

            var coordinatesArea = new Rectangle(lastMouseCoordinates.Item1 +10 , lastMouseCoordinates.Item2 - 10, xYPosition.Length*5, 12);

            using(var b = new SolidBrush(this.ForeColor))
            using (var bWhite = new SolidBrush(Color.White))
            using (var pWhite = new Pen(bWhite, 1))
            {
                using (StringFormat format = new StringFormat())
                {
                    gUnit.FillRectangle(bWhite,coordinatesArea);
                    gUnit.DrawRectangle(pWhite,coordinatesArea);

                    format.LineAlignment = StringAlignment.Near;
                    format.Alignment = StringAlignment.Near;

                    gUnit.DrawString(xYPosition, this.Font, b, coordinatesArea, format);
                }
            }
        }

        void RenderCurve(Graphics gUnit)
        {
            if (this.serie == null || this.chartArea.IsEmpty)
                return;

            // Maps data to pixels. With Left 70, width 400 and X range 0..10, xFactor is 40 and
            // xOffset is 70, so x=2.5 lands at 170. yFactor is negative so larger values rise, and
            // yOffset is the pixel row of data Y=0. With Bottom 300, height 200 and range 0..100,
            // y=50 lands at 200.
            float xFactor = chartArea.Width / (xAxis.MaxValue - xAxis.MinValue);
            float xOffset = chartArea.Left - xFactor * xAxis.MinValue;
            float yFactor = -1f * chartArea.Height / (yAxis.MaxValue - yAxis.MinValue);
            float yOffset = chartArea.Bottom - yFactor * yAxis.MinValue;

            using (Pen p = new Pen(Color.Lime, 1))
            {
                IEnumerable<PointF> points = this.serie.Select(pnt => new PointF(xFactor * pnt.X + xOffset, yFactor * pnt.Y + yOffset));

                using (GraphicsPath gp = new GraphicsPath())
                {
                    // The blend replaces the brush's two constructor colours. It runs top to
                    // bottom: red, yellow at 15%, green at 40%, then transparent at the bottom.
                    using (LinearGradientBrush b = new LinearGradientBrush(chartArea, Color.FromArgb(100, 0, 255, 0), Color.Transparent, LinearGradientMode.Vertical))
                    {

                        var gradientVerticalColorBlend = new ColorBlend();
                        gradientVerticalColorBlend.Colors = new[] { Color.FromArgb(80, 255, 0, 0), Color.FromArgb(60, 255, 255, 0), Color.FromArgb(50, 0, 255, 0), Color.Transparent };
                        gradientVerticalColorBlend.Positions = new[] { 0, 0.15f, 0.40f, 1.0f };
                        b.InterpolationColors = gradientVerticalColorBlend;

                        // The projection is materialized once and kept for mouse lookups.
                        var allPoints = points.ToArray();

                        dataPoints = allPoints;

                        if (allPoints.Length == 1)
                        {
                            // A single point is drawn as a vertical line from the data-zero row up
                            // to the point.
                            gUnit.DrawLine(p, new PointF(allPoints[0].X, yOffset), allPoints[0]);
                        }
                        else if (allPoints.Length == 2)
                        {
                            gUnit.DrawLine(p, allPoints[0], allPoints[1]);
                        }
                        else
                        {
                            // The outline is stroked first. The path is then extended along the
                            // data-zero row from the axis maximum back to the minimum and closed,
                            // so the fill covers the area between curve and zero line without
                            // stroking those closing edges.
                            gp.AddLines(allPoints);
                            gUnit.DrawPath(p, gp);

                            gp.AddLine(new PointF(xFactor * xAxis.MaxValue + xOffset, yOffset), new PointF(xFactor * xAxis.MinValue + xOffset, yOffset));
                            gp.CloseFigure();

                            gUnit.FillPath(b, gp);
                        }
                    }
                }
            }
        }
        #endregion

        #region Virtual Methods
        protected virtual void OnChartPainted(EventArgs e)
        {
            this.ChartPainted?.Invoke(this, e);
        }
        #endregion

        #region Overriden Methods

        /// <summary>
        /// Fills the whole client area with a vertical gradient from BackColor at the top to
        /// AlternateBackColor at the bottom.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs pevent)
        {
            using (LinearGradientBrush b = new LinearGradientBrush(this.ClientRectangle, this.BackColor,
                this.altBackColor, LinearGradientMode.Vertical))
            {
                pevent.Graphics.FillRectangle(b, this.ClientRectangle);
            }
        }

        /// <summary>
        /// The hover flag is set before the ShowMouseXYPosition check, so it is tracked even with
        /// the readout off. A new value leads to invalidating the whole client, so the margin flag
        /// lets the readout draw.
        /// </summary>
        protected override void OnMouseMove(MouseEventArgs e)
        {
            this.isMouseHover = true;

            base.OnMouseMove(e);

            if (!this.showMouseXYPosition)
                return;

            var tempMousePositionValues = GetValueForXPosition(e.Location.X);
            if (this.lastMousePositionValues != tempMousePositionValues)
            {
                this.lastMousePositionValues = tempMousePositionValues;
                this.lastMouseCoordinates  = new Tuple<int, int>(e.Location.X,e.Location.Y);

                using (Region r = new Region(this.ClientRectangle))
                {
                    this.Invalidate(r);
                }
            }
        }

        /// <summary>
        /// Clears the hover flag and repaints everything, so the readout disappears.
        /// </summary>
        protected override void OnMouseLeave(EventArgs e)
        {
            this.isMouseHover = false;

            base.OnMouseLeave(e);

            using (Region r = new Region(this.ClientRectangle))
            {
                this.Invalidate(r);
            }
        }

        /// <summary>
        /// Reports the values from the last recorded mouse move, not from the press point. With
        /// ShowMouseXYPosition off these remain at their last or initial (0,0) values.
        /// </summary>
        protected override void OnMouseDown(MouseEventArgs e)
        {
            this.MouseDownCoordinates?.Invoke(this,
                new MouseDownCoordinatesEventArgs(e.Button, e.Clicks, lastMousePositionValues.Item1,
                    lastMousePositionValues.Item2));

            base.OnMouseDown(e);
        }

        protected override void OnMouseHover(EventArgs e)
        {
            this.isMouseHover = true;

            base.OnMouseHover(e);
        }

        /// <summary>
        /// Order matters. The margin flag must be set before any painter runs. The axes and
        /// handlers see a chartArea narrowed by one pixel per side. The curve is clipped to the
        /// full area. The readout draws only after the clip is removed.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            GraphicsState state = e.Graphics.Save();

            using (Region rec = new Region(this.ClientRectangle))
            {
                rec.Exclude(this.chartArea);
                rec.Intersect(e.Graphics.ClipBounds);
                // Non-empty means some margin lies in the clip. For example, Clear invalidates
                // only chartArea, so the title and labels are skipped.
                this.isBorderAreaInvalid = !rec.IsEmpty(e.Graphics);
            }

            var chartAreaBackup = chartArea;
            // Narrows the chartArea field itself by one pixel on each side. The Inflate(1, 0)
            // below must undo it before the next paint or resize reads it.
            chartArea.Inflate(-1, 0);
            e.Graphics.SmoothingMode = SmoothingMode.HighSpeed;

            this.DrawChartTitle(e.Graphics);
            this.DrawMean(e.Graphics);
            this.DrawVariance(e.Graphics);

            PointF origin = new PointF {X = chartArea.Left, Y = chartArea.Bottom};
            xAxis.Render(e.Graphics, origin, chartArea.Width);
            yAxis.Render(e.Graphics, origin, chartArea.Height);

            e.Graphics.SetClip(chartAreaBackup);
            this.RenderCurve(e.Graphics);

            chartArea.Inflate(1, 0);

            e.Graphics.Restore(state);

            this.DrawXYMousePosition(e.Graphics);

            base.OnPaint(e);
            // Raised after everything else has been drawn.
            this.OnChartPainted(EventArgs.Empty);
        }

        /// <summary>
        /// Each margin is 20% of the matching client dimension, plus ClientRectangle.Left, clamped
        /// to the padding bounds. For example, a width of 500 gives 100, clamped to 70, and a width
        /// of 80 gives 16, raised to 20. A size smaller than both margins gives zero width or
        /// height.
        /// </summary>
        void UpdateChartArea()
        {
            float xPadding = ClientRectangle.Left + ClientRectangle.Width * 0.20f;
            xPadding = xPadding > this.graphPadding
                ? xPadding > this.graphMaxPadding ? this.graphMaxPadding : xPadding
                : this.graphPadding;

            float yPadding = ClientRectangle.Left + ClientRectangle.Height * 0.20f;
            yPadding = yPadding > this.graphPadding
                ? yPadding > this.graphMaxPadding ? this.graphMaxPadding : yPadding
                : this.graphPadding;

            chartArea = new RectangleF(xPadding, yPadding, (this.Width - 2 * xPadding >= 0) ? this.Width - 2 * xPadding : 0,
                (this.Height - 2 * yPadding >= 0) ? this.Height - 2 * yPadding : 0);
        }

        protected override void OnResize(EventArgs e)
        {
            UpdateChartArea();
            base.OnResize(e);
        }

        #endregion

        #region Public Methods
        
        /// <summary>
        /// On each call this floors every stored pixel X and binary-searches for x exactly. A hit
        /// returns the serie element at that index; a miss returns (0,0). The search assumes X
        /// ascends. For example, a point drawn at 170.6 matches only x=170.
        /// </summary>
        public Tuple<float, float> GetValueForXPosition(int x)
        {
            if (dataPoints == null)
            {
                return new Tuple<float, float>(0,0);
            }

            int insertIndex =
                Array.BinarySearch(dataPoints.Select(c => Math.Floor(c.X)).ToArray(), x);

            if (insertIndex >= 0)
            {
                var point = this.serie.ElementAtOrDefault(insertIndex);

                return new Tuple<float, float>(point.X, point.Y);
            }

            return new Tuple<float, float>(0,0);
        }
    

        /// <summary>
        /// function  to plot curve
        /// </summary>
        /// <param name="data"></param>
        public void DrawCurve(IEnumerable<PointF> data)
        {
            // Scans data four times to find its bounds. Enumerable.Min throws on an empty
            // sequence.
            var xMin = data.Min(pnt => pnt.X);
            var xMax = data.Max(pnt => pnt.X);
            var yMin = data.Min(pnt => pnt.Y);
            var yMax = data.Max(pnt => pnt.Y);

            this.DrawCurve(data, xMin, xMax, yMin, yMax);
        }

        /// <summary>
        /// Off the UI thread it queues itself with BeginInvoke and returns before drawing. A
        /// zero-width range is widened by one on each side. For example, all Y values equal to 5
        /// give a range of 4..6.
        /// </summary>
        public void DrawCurve(IEnumerable<PointF> data, float xMin, float xMax, float yMin, float yMax)
        {
            if (this.InvokeRequired)
            {
                // Pass the same function to BeginInvoke,
                // but the call would come on the correct
                // thread and InvokeRequired will be false.
                this.BeginInvoke(new Action<IEnumerable<PointF>, float, float, float, float>(this.DrawCurve), data, xMin, xMax, yMin, yMax);
                return;
            }
            if (xMax < xMin || yMax < yMin)
            {
                throw new ArgumentException("Minimun cannot be greater than Maximum.");
            }
            if (xMax == xMin)
            {
                xMin--;
                xMax++;
            }
            if (yMax == yMin)
            {
                yMin--;
                yMax++;
            }

            // A range change invalidates the whole client so the axis labels redraw; otherwise
            // only the chart area repaints. The statistics regions come from the previous paint.
            // Update then paints synchronously.
            var xRangeChanged = (xAxis.MinValue != xMin || xAxis.MaxValue != xMax);
            var yRangeChanged = (yAxis.MinValue != yMin || yAxis.MaxValue != yMax);

            var shouldUpdateChart = xRangeChanged || yRangeChanged;

            xAxis.MinValue = xMin;
            xAxis.MaxValue = xMax;
            yAxis.MinValue = yMin;
            yAxis.MaxValue = yMax;
            serie = data;

            using (Region region = new Region(shouldUpdateChart ? this.ClientRectangle : chartArea),
                meanRegion = new Region(this.meanArea), varianceRegion = new Region(this.varianceArea))
            {
                this.Invalidate(region);
                this.Invalidate(meanRegion);
                this.Invalidate(varianceRegion);
                this.Update();
            }
        }

        /// <summary>
        /// Drops the series and synchronously repaints only the chart area. dataPoints is left as
        /// it is.
        /// </summary>
        public void Clear()
        {
            serie = null;
            using (Region region = new Region(chartArea))
            {
                this.Invalidate(region);
                this.Update();
            }
        }

        /// <summary>
        /// The bitmap is the client size minus padding on each side. For example, a 400x300 client
        /// with padding 20 gives 360x260, drawn shifted so the image starts 20 pixels in. It fills
        /// with BackColor instead of the gradient, then calls OnPaint directly, which also raises
        /// ChartPainted.
        /// </summary>
        public Bitmap RenderToBitmap()
        {
            Bitmap bmp = new Bitmap(this.ClientRectangle.Width - 2 * graphPadding,
                this.ClientRectangle.Height - 2 * graphPadding);

            using (Graphics g = Graphics.FromImage(bmp))
            {
                using (var b = new SolidBrush(this.BackColor))
                {
                    g.TranslateTransform(-graphPadding, -graphPadding);
                    g.FillRectangle(b, this.ClientRectangle);
                    this.OnPaint(new PaintEventArgs(g, this.ClientRectangle));
                }
            }

            return bmp;
        }

        /// <summary>
        /// Sample variance: the mean of squares minus the squared mean, scaled by n/(n-1). For
        /// example, Y values 1, 2 and 3 give 14/3 - 4 = 2/3, times 3/2, which is 1.
        /// </summary>
        private double GetVariance()
        {
            double meanOfSquares = 0;
            double mean = 0;

            var values = this.serie.Select(c => c.Y).ToArray();

            var count = values.Length;

            for (var i = 0; i < values.Length; i++)
            {
                meanOfSquares += Math.Pow(values[i], 2) /count;
                mean += values[i] / count;
            }
            
            var variance = (meanOfSquares - mean * mean)*((double)count/(count-1));

            return variance;
        }

        #endregion
    }
}
