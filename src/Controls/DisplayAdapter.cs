using Ralveto.Imaging;
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace Ralveto.Controls
{
    /// <summary>
    /// Represents a Windows control able to display an image and perform
    /// different zoom actions.
    /// </summary>
    public class DisplayAdapter : ScrollableControl
    {
        /// <summary>
        /// Holds the last image passed to DrawImage. Null until then; paint and zoom do nothing
        /// while it is null.
        /// </summary>
        private RawImage image = null;

        /// <summary>
        /// All currently implemented zoom operations.
        /// </summary>
        private enum ZoomState {
            FitToCanvas = 0,
            x1 = 1,
            x2 = 2,
            x4 = 4,
            x8 = 8,
            /// <summary>
            /// Draws each image pixel as one screen inch, using the monitor DPI, with its value
            /// written inside.
            /// </summary>
            OnePixelPerInch = 16
        }

        private ZoomState zoom;
        private int dpiX, dpiY;
        private bool inHexFormat;

        /// <summary>
        /// Construct the control and initialize object variables.
        /// </summary>
        public DisplayAdapter()
        {
            SetStyle(ControlStyles.UserPaint | ControlStyles.ResizeRedraw | ControlStyles.SupportsTransparentBackColor | ControlStyles.AllPaintingInWmPaint | ControlStyles.OptimizedDoubleBuffer, true);

            // Reads the DPI once when the control is built, so it stays fixed for the control's
            // lifetime.
            using (Graphics g = this.CreateGraphics()) {
                dpiX = (int)g.DpiX;
                dpiY = (int)g.DpiY;
            }

            AutoScroll = true;
            zoom = ZoomState.x1;
            inHexFormat = false;
        }

        /// <summary>
        /// Get the image being displayed by the control.
        /// </summary>
        [Browsable(false)]
        public RawImage Image {
            get {
                if (IsDisposed) {
                    throw new ObjectDisposedException("DisplayAdapter");
                }

                return image;
            }
        }

        /// <summary>
        /// Get/set the format of the text shown when zooming to a pixel.
        /// If set to true the text will represent the value of the pixel in hexadecimal
        /// instead of decimal.
        /// </summary>
        [Browsable(true), DefaultValue(false)]
        public bool DisplayAsHexValues {
            get {
                if (IsDisposed) {
                    throw new ObjectDisposedException("DisplayAdapter");
                }

                return inHexFormat;
            }
            set {
                if (IsDisposed) {
                    throw new ObjectDisposedException("DisplayAdapter");
                }

                if (value != inHexFormat) {
                    inHexFormat = value;
                    Invalidate();
                }
            }
        }

        /// <summary>
        /// Gets or sets a value indicating whether the container automatically enables scrollbars
        /// if the client area is small then minimal size for all control's visible controls.
        /// </summary>
        [Browsable(true), DefaultValue(true)]
        public override bool AutoScroll {
            get {
                return base.AutoScroll;
            }
            set {
                base.AutoScroll = value;
            }
        }

        /// <summary>
        /// Inherited from ScrollableControl:
        /// Gets or sets the text associated with this control.
        /// </summary>
        [Browsable(false), DesignerSerializationVisibility(DesignerSerializationVisibility.Hidden)]
        public override string Text {
            get {
                return base.Text;
            }
            set {
                base.Text = value;
            }
        }

        /// <summary>
        /// The horizontal screen pixels per image pixel. FitToCanvas keeps the aspect ratio: a
        /// 1000x500 image in an 800x600 client gives 0.8.
        /// </summary>
        private float WidthFactor {
            get {
                if (IsDisposed) {
                    throw new ObjectDisposedException("DisplayAdapter");
                }

                switch (zoom) {

                case ZoomState.FitToCanvas:

                    if (image == null) {
                        return 1.0f;
                    }

                    float aspectRatioSquare = (float)ClientRectangle.Width / ClientRectangle.Height;
                    float aspectRatioImage = (float)image.Width / image.Height;

                    // A wider image is limited by the width, and a taller one by the height.
                    return (aspectRatioImage > aspectRatioSquare) ? ((float)ClientRectangle.Width / image.Width) : (ClientRectangle.Height * aspectRatioImage / image.Width);
                
                case ZoomState.OnePixelPerInch:                    
                    return dpiX;

                default:                    
                    return (int)zoom;

                }
            }
        }

        private float HeightFactor {

            get {
                if (IsDisposed) {
                    throw new ObjectDisposedException("DisplayAdapter");
                }

                switch (zoom) {

                case ZoomState.FitToCanvas:

                    if (image == null) {
                        return 1.0f;
                    }

                    float aspectRatioSquare = (float)ClientRectangle.Width / ClientRectangle.Height;
                    float aspectRatioImage = (float)image.Width / image.Height;

                    // Matches WidthFactor so that both axes scale by the same amount.
                    return (aspectRatioImage > aspectRatioSquare) ? (ClientRectangle.Width / aspectRatioImage / image.Height) : ((float)ClientRectangle.Height / image.Height);
                
                case ZoomState.OnePixelPerInch:                    
                    return dpiY;

                default:
                    return (int)zoom;

                }

            }

        }

        /// <summary>
        /// Override the painting of the background to avoid flickering.
        /// </summary>
        protected override void OnPaintBackground(PaintEventArgs e)
        {
            // Draw background
            using (Brush brush = new SolidBrush(BackColor)) {
                e.Graphics.FillRectangle(brush, ClientRectangle);
            }

            // Draw a border in design mode
            if (DesignMode) {
                Rectangle rectLessBorder = ClientRectangle;
                rectLessBorder.Inflate(-1, -1);

                using (Pen pen = new Pen(Color.DimGray) { DashStyle = System.Drawing.Drawing2D.DashStyle.Dash }) {
                    e.Graphics.DrawRectangle(pen, rectLessBorder);
                }
            }
        }

        /// <summary>
        /// Paint the image on the control.
        /// Smooth the image position when zooming.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (image == null) {
                return;
            }

            var state = e.Graphics.Save();
            
            e.Graphics.SmoothingMode = System.Drawing.Drawing2D.SmoothingMode.HighSpeed;

            // At the largest zoom the values are drawn per pixel instead of scaling the bitmap.
            if (zoom == ZoomState.OnePixelPerInch) {
                PaintCanvasAtMaxZoom(e.Graphics);
            }
            else {
                PaintCanvas(e.Graphics);
            }

            e.Graphics.Restore(state);
            base.OnPaint(e);
        }

        /// <summary>
        /// Paint the image scaled to the current zoom level.
        /// </summary>
        private void PaintCanvas(Graphics gUnit)
        {
            // AutoScrollPosition is negative while scrolled, so the translate moves the image up
            // and left.
            var rectToRender = new RectangleF(0, 0, image.Width * WidthFactor, image.Height * HeightFactor);

            gUnit.TranslateTransform(AutoScrollPosition.X, AutoScrollPosition.Y);
            using (Bitmap bitmap = image.ConvertToBitmap()) {
                gUnit.DrawImage(bitmap, rectToRender);
            }
        }

        /// <summary>
        /// Paint image at the maximum zoom: one pixel per inch.
        /// Writes the value of each pixel on the image display.
        /// </summary>
        private void PaintCanvasAtMaxZoom(Graphics gUnit)
        {
            // Step 1: Create an off-screen bitmap of the control's size.
            using (Bitmap paintArea = new Bitmap(Width, Height, gUnit)) {

                // Step 2: Use GDI+ to compute the pixel boundaries.
                using (Graphics gSquareArea = Graphics.FromImage(paintArea))
                using (StringFormat pixelText = new StringFormat { Alignment = StringAlignment.Center, LineAlignment = StringAlignment.Center }) {
                    // Two extra squares cover the partial squares cut off at each edge after
                    // scrolling.
                    int xSquares = (Width / dpiX) + 2;
                    int ySquares = (Height / dpiY) + 2;

                    int xCoordinate = HorizontalScroll.Value / dpiX;
                    int yCoordinate = VerticalScroll.Value / dpiY;

                    // The remainder shifts the first square left or up by the part already
                    // scrolled past it.
                    int xMod = HorizontalScroll.Value % dpiX;
                    int yMod = VerticalScroll.Value % dpiY;

                    for (int x = 0; x < xSquares; ++x) {

                        // Stops at the image edge so the indexer is not read out of range.
                        if (xCoordinate + x >= image.Width) {
                            break;
                        }

                        for (int y = 0; y < ySquares; ++y) {

                            if (yCoordinate + y >= image.Height) {
                                break;
                            }

                            var pixelBoundary = new Rectangle(dpiX * x - xMod, dpiY * y - yMod, dpiX, dpiY);

                            // Step 3: Write pixel values
                            if (image is ColorImage) {

                                // The indexer takes row, then column. The value is read as
                                // 0xRRGGBB, and the shifts below pull out each byte. It has no
                                // alpha byte, so the colour is made opaque.
                                int colorValue = image[yCoordinate + y, xCoordinate + x];
                                Color pixelColor = Color.FromArgb(255, Color.FromArgb(colorValue));

                                using (Brush squareAreaBrush = new SolidBrush(pixelColor)) {
                                    gSquareArea.FillRectangle(squareAreaBrush, pixelBoundary);
                                }

                                string pixeltxt = string.Format(inHexFormat ? "[{0}, {1}]\nR: 0x{2:X2}\nG: 0x{3:X2}\nB: 0x{4:X2}" : "[{0}, {1}]\nR: {2:D3}\nG: {3:D3}\nB: {4:D3}",
                                        yCoordinate + y,
                                        xCoordinate + x,
                                        (byte)(colorValue >> 16),
                                        (byte)(colorValue >> 8),
                                        (byte)(colorValue));
                                
                                Pen pen;
                                // Hues within 60 of blue (180 to 300) always get white text. Other
                                // colours get black or white by brightness.
                                if (Math.Abs(pixelColor.GetHue() - 240) < 60) {
                                    // No need to compute brightness for blue colors
                                    pen = Pens.White;
                                }
                                else {
                                    pen = pixelColor.GetBrightness() >= 0.5 ? Pens.Black : Pens.White;
                                }

                                gSquareArea.DrawRectangle(pen, pixelBoundary);
                                gSquareArea.DrawString(pixeltxt, Font, pen.Brush, pixelBoundary, pixelText);

                            } else {

                                // Scales the raw value to 0-255 using the bit depth. With 10 bits,
                                // 1023 × 255 / 1023 = 255. Multiplying first keeps the precision
                                // of integer division.
                                int pixelValue = image[yCoordinate + y, xCoordinate + x] * 255;
                                pixelValue /= ((1 << image.BitsPerPixel) - 1);

                                Brush brush = new SolidBrush(Color.FromArgb(pixelValue, pixelValue, pixelValue));
                                gSquareArea.FillRectangle(brush, pixelBoundary);
                                brush.Dispose();

                                // The text pen contrasts with the grey fill: light text on dark
                                // pixels, dark text on light ones.
                                var pen = (pixelValue < 100) ? Pens.GhostWhite :
                                            (pixelValue < 180) ? Pens.WhiteSmoke :
                                                (pixelValue < 200) ? Pens.Ivory :
                                                    (pixelValue < 225) ? Pens.DimGray :
                                                        Pens.Black;

                                gSquareArea.DrawRectangle(pen, pixelBoundary);

                                // The text shows the raw value, not the scaled grey level.
                                string pixeltxt = string.Format(inHexFormat ? "[{0}, {1}]\n 0x{2:X4}" : "[{0}, {1}]\n {2:D2}", yCoordinate + y, xCoordinate + x, image[yCoordinate + y, xCoordinate + x]);

                                gSquareArea.DrawString(pixeltxt, this.Font, pen.Brush, pixelBoundary, pixelText);
                            }
                        }
                    }
                }

                // Draw the off-screen bitmap onto the control
                gUnit.DrawImageUnscaled(paintArea, 0, 0);
            }
        }

        /// <summary>
        /// Update min size and scroll position.
        /// </summary>
        private void UpdateScrollSizeAndPosition()
        {
            Size min = AutoScrollMinSize;
            
            Size actual = new Size {
                
                Width = (int)(image.Width * WidthFactor),
                Height = (int)(image.Height * HeightFactor),

            };

            if (min == actual) {
                return;
            }

            // When the image fits in the client area, the scrollbars are removed.
            if (actual.Width <= ClientRectangle.Width && actual.Height <= ClientRectangle.Height) {

                AutoScrollMinSize = Size.Empty;

            } else {

                // Get the current position
                int curXPos = HorizontalScroll.Value;
                int curYPos = VerticalScroll.Value;

                AutoScrollMinSize = actual;

                // When the old size is not a whole multiple of the image, the old scale cannot be
                // recovered, so the view goes back to the top left.
                if (min.Width % image.Width != 0 || min.Height % image.Height != 0) {

                    AutoScrollPosition = Point.Empty;

                } else {

                    int xSquares = min.Width / image.Width;
                    int ySquares = min.Height / image.Height;

                    // Turns the old offset into image pixels, then scales it by the new factor.
                    // AutoScrollPosition takes positive values.
                    AutoScrollPosition = new Point {
                        X = (min.Width == 0) ? 0 : (int)(WidthFactor * (curXPos / xSquares)),
                        Y = (min.Height == 0) ? 0 : (int)(HeightFactor * (curYPos / ySquares)),
                    };

                }
            }
        }

        /// <summary>
        /// Updates the image on the screen with a new raw image.
        /// </summary>
        public virtual void DrawImage(RawImage image)
        {
            // Calls from other threads are sent to the UI thread without waiting. The null check
            // runs on the UI thread.
            if (InvokeRequired) {
                BeginInvoke(new Action<RawImage>(DrawImage), image);
                return;
            }

            if (IsDisposed) {
                throw new ObjectDisposedException("DisplayAdapter");
            }

            if (image == null) {
                return;
            }

            this.image = image;

            UpdateScrollSizeAndPosition();
            Invalidate();
        }

        /// <summary>
        /// Given a point in the display area, computes the row and col values.
        /// </summary>
        public bool HitTestPixel(Point e, out int row, out int col)
        {
            if (IsDisposed) {
                throw new ObjectDisposedException("DisplayAdapter");
            }

            // Converts a client point to image row and column using the scroll offset. The bool
            // reports whether the point lies on the drawn image.
            col = (int)((e.X + HorizontalScroll.Value) / WidthFactor);
            row = (int)((e.Y + VerticalScroll.Value) / HeightFactor);

            if (image != null) {
                var rectToRender = new RectangleF(0, 0, image.Width * WidthFactor, image.Height * HeightFactor);
                // This check uses the unscrolled point, so once scrolled it can disagree with the
                // row and column computed above.
                return this.ClientRectangle.Contains(e) && rectToRender.Contains(e);
            } 

            return false;
        }

        /// <summary>
        /// Fit the image to the control surface.
        /// </summary>
        public void FitToCanvas()
        {
            if (IsDisposed) {
                throw new ObjectDisposedException("DisplayAdapter");
            }

            zoom = ZoomState.FitToCanvas;

            if (image == null) {
                return;
            }

            UpdateScrollSizeAndPosition();

            Invalidate();
        }

        /// <summary>
        /// Increase the zoom on the image.
        /// </summary>
        public void ZoomIn()
        {
            if (IsDisposed) {
                throw new ObjectDisposedException("DisplayAdapter");
            }

            if (image == null) {
                return;
            }

            switch (zoom) {

                case ZoomState.FitToCanvas:
                    zoom = (ZoomState)((int)zoom + 1);
                    break;

                case ZoomState.OnePixelPerInch:
                    return;

                default:
                    zoom = (ZoomState)((int)zoom * 2);
                    break;

            }

            UpdateScrollSizeAndPosition();
            
            Invalidate();

        }

        /// <summary>
        /// Zoom the image by the given pixel.
        /// We need to know 2 things to be able to zoom on a pixel:
        /// - We need to know where we are currently placed on the screen (Scroll delta)
        /// - We need to know the size of the control displaying the image
        /// </summary>
        public void ZoomIn(Point pixelCoordinates)
        {
            if (IsDisposed) {
                throw new ObjectDisposedException("DisplayAdapter");
            }

            if (image == null) {
                return;
            }

            if (!(pixelCoordinates.X >= 0 && pixelCoordinates.X < image.Width && pixelCoordinates.Y >= 0 && pixelCoordinates.Y < image.Height)) {
                throw new ArgumentException("Invalid pixel coordinates");
            }
            
            ZoomIn();

            // Centres the pixel in the client area using the factor after the zoom.
            AutoScrollPosition = new Point {
                X = (int)(pixelCoordinates.X * WidthFactor) - ClientRectangle.Width / 2,
                Y = (int)(pixelCoordinates.Y * HeightFactor) - ClientRectangle.Height / 2,
            };

        }

        /// <summary>
        /// Zoom out the image.
        /// </summary>
        public void ZoomOut()
        {
            if (IsDisposed) {
                throw new ObjectDisposedException("DisplayAdapter");
            }

            if (image == null) {
                return;
            }

            switch (zoom) {
                
                case ZoomState.FitToCanvas:
                    return;

                case ZoomState.x1:
                    // At x1 the zoom goes down to fit only when the image is larger than the
                    // client area.
                    var toCheck = new Rectangle(0, 0, image.Width, image.Height);
                    if (ClientRectangle.Contains(toCheck)) {
                        return;
                    }

                    zoom = (ZoomState)((int)zoom - 1);
                    break;

                default:
                    zoom = (ZoomState)((int)zoom / 2);
                    break;

            }

            UpdateScrollSizeAndPosition();

            Invalidate();

        }

        /// <summary>
        /// Zoom out on a certain pixel.
        /// </summary>
        public void ZoomOut(Point pixelCoordinates)
        {
            if (IsDisposed) {
                throw new ObjectDisposedException("DisplayAdapter");
            }

            if (image == null) {
                return;
            }

            if (!(pixelCoordinates.X >= 0 && pixelCoordinates.X < image.Width && pixelCoordinates.Y >= 0 && pixelCoordinates.Y < image.Height)) {
                throw new ArgumentException("Invalid pixel coordinates");
            }

            ZoomOut();

            AutoScrollPosition = new Point {
                X = (int)(pixelCoordinates.X * WidthFactor) - ClientRectangle.Width / 2,
                Y = (int)(pixelCoordinates.Y * HeightFactor) - ClientRectangle.Height / 2,
            };
        }


        public void ScrollToCoordinates(Point location)
        {
            AutoScrollPosition = new Point {
                X = (int)(location.X * WidthFactor) - ClientRectangle.Width / 2,
                Y = (int)(location.Y * HeightFactor) - ClientRectangle.Height / 2,
            };
        }

        public void ScrollToCoordinates(int x, int y)
        {
            ScrollToCoordinates(new Point(x, y));
        }
    }
}
