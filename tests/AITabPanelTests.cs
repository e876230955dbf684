/*
 * Tests AITabPanel by painting panels onto bitmaps over a magenta background and sampling fixed
 * pixels. Results are compared with each style's colour range or with a second panel drawn another
 * way. Other tests show a panel on a real form, inspect designer metadata through TypeDescriptor,
 * and check the clamping in the property setters.
 */
using System;
using System.ComponentModel;
using System.ComponentModel.Design;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using Xunit;

namespace AlviMex.Tests
{
    public class AITabPanelTests
    {
        /// <summary>
        /// The sample points are inside the header tab, in the lower right of the body outside the
        /// tab, and on the left border line of a 200×100 panel.
        /// </summary>
        static readonly Point Header = new Point(30, 10);
        static readonly Point Body = new Point(180, 85);
        static readonly Point Border = new Point(2, 50);

        /// <summary>
        /// A panel with no StyleType set is the default style, which the first test treats as the
        /// business palette.
        /// </summary>
        static AITabPanel Panel()
        {
            return new AITabPanel { Size = new Size(200, 100) };
        }

        /// <summary>
        /// Each gradient starts and ends on the same colour, so every header pixel is exactly red
        /// and every body pixel exactly blue.
        /// </summary>
        static AITabPanel Custom()
        {
            return new AITabPanel { Size = new Size(200, 100), StyleType = AITabPanel.AIStyleTypes._CUSTOM,
                TopBendFrom = Color.Red, TopBendTo = Color.Red, MainBendFrom = Color.Blue, MainBendTo = Color.Blue };
        }

        // Paints the panel through its own OnPaint over a magenta background, which marks what it leaves undrawn.
        static Bitmap Draw(AITabPanel panel)
        {
            ((Control)panel).BackColor = Color.Magenta;
            var bitmap = new Bitmap(panel.Width, panel.Height);
            panel.DrawToBitmap(bitmap, new Rectangle(Point.Empty, panel.Size));
            return bitmap;
        }

        /// <summary>
        /// Flattens the image row by row: index i maps to x = i % width and y = i / width. For
        /// example, i = 250 at width 200 is (50, 1).
        /// </summary>
        static int[] Pixels(Bitmap bitmap)
        {
            return Enumerable.Range(0, bitmap.Width * bitmap.Height)
                .Select(i => bitmap.GetPixel(i % bitmap.Width, i / bitmap.Width).ToArgb()).ToArray();
        }

        /// <summary>
        /// A gradient pixel must lie between its end colours in every channel. Min and Max make the
        /// order of the ends irrelevant, and alpha is not checked.
        /// </summary>
        static void AssertBetween(Color from, Color to, Color actual)
        {
            Assert.InRange(actual.R, Math.Min(from.R, to.R), Math.Max(from.R, to.R));
            Assert.InRange(actual.G, Math.Min(from.G, to.G), Math.Max(from.G, to.G));
            Assert.InRange(actual.B, Math.Min(from.B, to.B), Math.Max(from.B, to.B));
        }

        /// <summary>
        /// Returns the rightmost red pixel on row 12, which is the right edge of the custom header
        /// tab. Last throws if the row has no red pixel.
        /// </summary>
        static int TabRight(Bitmap bitmap)
        {
            return Enumerable.Range(0, bitmap.Width).Last(x => bitmap.GetPixel(x, 12).ToArgb() == Color.Red.ToArgb());
        }

        [Fact]
        public void PresetStylesFillHeaderAndBodyWithTheirColoursAndDrawTheBorder()
        {
            var business = Draw(Panel());
            AssertBetween(Color.FromArgb(250, 250, 250), Color.FromArgb(230, 230, 230), business.GetPixel(Header.X, Header.Y));
            AssertBetween(Color.FromArgb(235, 236, 227), Color.FromArgb(250, 250, 250), business.GetPixel(Body.X, Body.Y));
            Assert.Equal(Color.FromArgb(190, 190, 190).ToArgb(), business.GetPixel(Border.X, Border.Y).ToArgb());

            var vistaPanel = Panel();
            vistaPanel.StyleType = AITabPanel.AIStyleTypes._VISTA;
            var vista = Draw(vistaPanel);
            AssertBetween(Color.FromArgb(126, 153, 233), Color.FromArgb(250, 250, 250), vista.GetPixel(Header.X, Header.Y));
            AssertBetween(Color.FromArgb(202, 204, 244), Color.FromArgb(250, 250, 250), vista.GetPixel(Body.X, Body.Y));
            // The colour ranges of the two styles overlap, so this check proves the styles really
            // paint differently.
            Assert.NotEqual(business.GetPixel(Header.X, Header.Y), vista.GetPixel(Header.X, Header.Y));
        }

        [Fact]
        public void CustomColoursAreDrawnOnlyUnderTheCustomStyle()
        {
            var custom = Draw(Custom());
            Assert.Equal(Color.Red.ToArgb(), custom.GetPixel(Header.X, Header.Y).ToArgb());
            Assert.Equal(Color.Blue.ToArgb(), custom.GetPixel(Body.X, Body.Y).ToArgb());

            var xp = Panel();
            xp.StyleType = AITabPanel.AIStyleTypes._XP;
            var xpWithCustomColours = Panel();
            xpWithCustomColours.StyleType = AITabPanel.AIStyleTypes._XP;
            xpWithCustomColours.TopBendFrom = xpWithCustomColours.TopBendTo = Color.Red;
            xpWithCustomColours.MainBendFrom = xpWithCustomColours.MainBendTo = Color.Blue;
            // Whole images are compared, so no custom colour may leak into a preset style
            // anywhere.
            Assert.Equal(Pixels(Draw(xp)), Pixels(Draw(xpWithCustomColours)));
        }

        [Fact]
        public void AWiderTopPanelDrawsTheTabFurtherRight()
        {
            var wide = Custom();
            wide.TopPanelWidth = 100;
            // Widening the header to 100 must move the tab's right edge by exactly 60 pixels
            // compared with the default custom panel.
            Assert.Equal(60, TabRight(Draw(wide)) - TabRight(Draw(Custom())));
        }

        [Fact]
        public void BorderColorDrawsTheBorderAndTheTabOutline()
        {
            var panel = Panel();
            panel.BorderColor = Color.Green;
            var bitmap = Draw(panel);
            Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(Border.X, Border.Y).ToArgb());
            // (40, 24) is assumed to lie on the outline of the header tab.
            Assert.Equal(Color.Green.ToArgb(), bitmap.GetPixel(40, 24).ToArgb());
        }

        [Fact]
        public void AHeaderDesignedAtHalfTheDpiIsDrawnTwiceAsLarge()
        {
            var scaled = Custom();
            // A design DPI of 48 is half of the usual 96-DPI screen, so the header is expected at
            // double size. The values 80 and 60 stand for that doubled size.
            scaled.DesignDPI = 48;
            var doubled = Custom();
            doubled.TopPanelWidth = 80;
            doubled.TopPanelHeight = 60;
            Assert.Equal(Pixels(Draw(doubled)), Pixels(Draw(scaled)));
        }

        [Fact]
        public void NothingIsDrawnWhileInUpdate()
        {
            var panel = Panel();
            // While the flag is set, painting is skipped entirely, so every pixel keeps the
            // magenta background.
            panel._InUpdate = true;
            Assert.All(Pixels(Draw(panel)), argb => Assert.Equal(Color.Magenta.ToArgb(), argb));
            panel._InUpdate = false;
            // After the flag is cleared, the output must match a fresh panel, so the flag leaves
            // no lasting effect.
            Assert.Equal(Pixels(Draw(Panel())), Pixels(Draw(panel)));
        }

        [Fact]
        public void ChildControlsAreShownOverTheBody()
        {
            var panel = Panel();
            panel.Controls.Add(new Label { Location = new Point(100, 50), Size = new Size(20, 20), BackColor = Color.Lime });
            using (var form = new Form { ClientSize = new Size(220, 120) })
            using (var screen = new Bitmap(1, 1))
            using (var graphics = Graphics.FromImage(screen))
            {
                form.Controls.Add(panel);
                form.Show();
                // Pending paint messages are processed so the screen holds the finished drawing
                // before it is copied.
                Application.DoEvents();
                // (110, 60) lies inside the 20×20 label at (100, 50). The pixel is read from the
                // real screen, so the window must be visible and not covered.
                graphics.CopyFromScreen(panel.PointToScreen(new Point(110, 60)), Point.Empty, screen.Size);
                Assert.Equal(Color.Lime.ToArgb(), screen.GetPixel(0, 0).ToArgb());
                graphics.CopyFromScreen(panel.PointToScreen(Body), Point.Empty, screen.Size);
                AssertBetween(Color.FromArgb(235, 236, 227), Color.FromArgb(250, 250, 250), screen.GetPixel(0, 0));
            }
        }

        [Fact]
        public void TheToolboxAndPropertyGridSeeTheBitmapAndTheStyleOptions()
        {
            // TypeDescriptor returns the class attributes, including the toolbox bitmap, and
            // GetImage loads its small 16×16 image.
            var attribute = (ToolboxBitmapAttribute)TypeDescriptor.GetAttributes(typeof(AITabPanel))[typeof(ToolboxBitmapAttribute)];
            var image = attribute.GetImage(typeof(AITabPanel));
            Assert.NotNull(image);
            Assert.Equal(new Size(16, 16), image.Size);

            var browsable = TypeDescriptor.GetProperties(typeof(AITabPanel), new[] { BrowsableAttribute.Yes }).Cast<PropertyDescriptor>();
            // Exactly these eight properties, sorted by name, must appear under the "Style
            // Options" category.
            Assert.Equal(new[] { "BorderColor", "MainBendFrom", "MainBendTo", "StyleType", "TopBendFrom", "TopBendTo", "TopPanelHeight", "TopPanelWidth" },
                browsable.Where(p => p.Category == "Style Options").Select(p => p.Name).OrderBy(n => n));
            // The background properties must be hidden from the property grid. This is why Draw
            // sets BackColor through a Control cast.
            Assert.DoesNotContain(browsable, p => new[] { "BackColor", "BackgroundImage", "BackgroundImageLayout" }.Contains(p.Name));
        }

        [Fact]
        public void OnCreateControlRecordsTheScreenDpiOnlyInTheDesigner()
        {
            using (var surface = new DesignSurface(typeof(Form)))
            {
                var host = (IDesignerHost)surface.GetService(typeof(IDesignerHost));
                // Creating the panel through the designer host makes it a designed component, so
                // OnCreateControl sees design mode and stores the screen DPI.
                var designed = (AITabPanel)host.CreateComponent(typeof(AITabPanel));
                designed.CreateControl();
                Assert.Equal(designed.CreateGraphics().DpiX, designed.DesignDPI);
            }
            var atRunTime = Panel();
            atRunTime.CreateControl();
            // Outside the designer, DesignDPI stays at its unset value of 0.
            Assert.Equal(0f, atRunTime.DesignDPI);
        }

        [Fact]
        public void HeaderSizeAndDesignDpiSettersKeepValuesInRange()
        {
            var panel = Panel();
            // The setters clamp out-of-range sizes: height 2 becomes 5, height 150 becomes 25, and
            // width 300 becomes 66.
            panel.TopPanelHeight = 2;
            Assert.Equal(5, panel.TopPanelHeight);
            panel.TopPanelHeight = 150;
            Assert.Equal(25, panel.TopPanelHeight);
            panel.TopPanelWidth = 300;
            Assert.Equal(66, panel.TopPanelWidth);

            // Out-of-range DPI values at either end fall back to 96 rather than to the nearest
            // bound, while 120 is kept.
            panel.DesignDPI = 4;
            Assert.Equal(96f, panel.DesignDPI);
            panel.DesignDPI = 401;
            Assert.Equal(96f, panel.DesignDPI);
            panel.DesignDPI = 120;
            Assert.Equal(120f, panel.DesignDPI);
        }
    }
}
