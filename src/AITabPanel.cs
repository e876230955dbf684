/*
 * Draws a Windows Forms panel with a rounded, gradient-filled body and a tab-shaped,
 * gradient-filled header at its top-left. StyleType picks a colour preset, and each style or
 * colour setter calls UpdateColours, which copies four colours into the working fields that
 * OnPaint reads. OnPaint builds the body and tab outlines as GraphicsPaths, fills them, then
 * strokes borders over them. It scales the tab by the ratio of runtime DPI to DesignDPI, and
 * OnCreateControl records the designer's DPI so that ratio has a baseline.
 */
namespace AlviMex
{
    using System;
    using System.ComponentModel;
    using System.Drawing;
    using System.Drawing.Drawing2D;
    using System.Drawing.Design;
    using System.Windows.Forms;

    /// <summary>
    /// The toolbox icon is loaded from an embedded resource named AITabPanel.bmp in the same
    /// namespace as this type.
    /// </summary>
    [ToolboxBitmap(typeof(AITabPanel), "AITabPanel.bmp")]
    public class AITabPanel : Panel
    {
        #region "ENUMERATION LIST"

        /// <summary>
        /// Four fixed colour presets plus _CUSTOM, which takes its colours from TopBendFrom,
        /// TopBendTo, MainBendFrom and MainBendTo.
        /// </summary>
        public enum AIStyleTypes
        {
            _XP, _VISTA, _AI1, _BUSINESS, _CUSTOM
        }

        #endregion

        #region "MEMBER LIST"
        /// <summary>
        /// When true, OnPaint returns at once without painting anything, not even the base panel's
        /// paint handling.
        /// </summary>
        public bool _InUpdate;
        /// <summary>
        /// Only in the designer, stores the screen's horizontal DPI as DesignDPI, which OnPaint
        /// later divides the runtime DPI by to scale the tab. The Graphics is disposed here because
        /// this method created it, unlike the one OnPaint receives.
        /// </summary>
        protected override void OnCreateControl()
        {
            base.OnCreateControl();
            if (this.DesignMode)
            {
                Graphics ctrlG = this.CreateGraphics();
                this.DesignDPI = (int)ctrlG.DpiX;
                ctrlG.Dispose();
            }
        }
        /// <summary>
        /// Used only when StyleType is _CUSTOM, as the start colours of the tab and body gradients.
        /// </summary>
        private System.Drawing.Color _TopBendFrom;
        private System.Drawing.Color _MainBendFrom;
        /// <summary>
        /// Zero means OnPaint does no DPI scaling. The DesignDPI setter never leaves it at zero,
        /// since values below 5 become 96.
        /// </summary>
        private float _designDPI = 0.0f;
        /// <summary>
        /// Preset pairs for the tab (header) gradient, one pair per fixed style. The fields ending
        /// in B below are the matching body gradient pairs.
        /// </summary>
        private System.Drawing.Color XPBlendFrom = System.Drawing.Color.FromArgb(231, 233, 237);
        private System.Drawing.Color XPBlendTo = System.Drawing.Color.FromArgb(250, 250, 250);
        private System.Drawing.Color VistaBlendFrom = System.Drawing.Color.FromArgb(126, 153, 233);
        private System.Drawing.Color VistaBlendTo = System.Drawing.Color.FromArgb(250, 250, 250);
        private System.Drawing.Color AI1BlendFrom = System.Drawing.Color.FromArgb(194, 194, 252);
        private System.Drawing.Color AI1BlendTo = System.Drawing.Color.FromArgb(250, 250, 250);
        private System.Drawing.Color BusinessBlendFrom = System.Drawing.Color.FromArgb(250, 250, 250);
        private System.Drawing.Color BusinessBlendTo = System.Drawing.Color.FromArgb(230, 230, 230);

        private System.Drawing.Color XPBlendFromB = System.Drawing.Color.FromArgb(248, 248, 250);
        private System.Drawing.Color XPBlendToB = System.Drawing.Color.FromArgb(250, 250, 250);
        private System.Drawing.Color VistaBlendFromB = System.Drawing.Color.FromArgb(202, 204, 244);
        private System.Drawing.Color VistaBlendToB = System.Drawing.Color.FromArgb(250, 250, 250);
        private System.Drawing.Color AI1BlendFromB = System.Drawing.Color.FromArgb(244, 244, 251);
        private System.Drawing.Color AI1BlendToB = System.Drawing.Color.FromArgb(250, 250, 250);
        private System.Drawing.Color BusinessBlendFromB = System.Drawing.Color.FromArgb(250, 250, 250);
        private System.Drawing.Color BusinessBlendToB = System.Drawing.Color.FromArgb(235, 236, 227);

        /// <summary>
        /// Working tab gradient colours read by OnPaint, overwritten by UpdateColours. Their
        /// initial values equal the _BUSINESS preset, matching the default StyleType, so painting
        /// before any setter runs still shows that style.
        /// </summary>
        private System.Drawing.Color _FromColor = System.Drawing.Color.FromArgb(250, 250, 250);
        private System.Drawing.Color _ToColor = System.Drawing.Color.FromArgb(230, 230, 230);

        /// <summary>
        /// Working body gradient colours, kept in step with the tab pair by UpdateColours.
        /// </summary>
        private System.Drawing.Color _FromColorB = System.Drawing.Color.FromArgb(250, 250, 250);
        private System.Drawing.Color _ToColorB = System.Drawing.Color.FromArgb(235, 236, 227);

        private AIStyleTypes _StyleType = AIStyleTypes._BUSINESS;
        private System.Drawing.Color _TopBendTo = System.Drawing.Color.DodgerBlue;
        private System.Drawing.Color _MainBendTo = System.Drawing.Color.LightSteelBlue;
        /// <summary>
        /// Header size in design-DPI pixels. OnPaint scales both by runtime DPI over DesignDPI
        /// before drawing the tab.
        /// </summary>
        private int _TopPanelHeight = 30;
        private int _TopPanelWidth = 40;
        private System.Drawing.Color _BorderColor = System.Drawing.Color.FromArgb(190, 190, 190);
        #endregion

        #region "CLASS CONSTRUCTORS"

        public AITabPanel()
        {
        }

        #endregion

        #region "PROPERTY LIST"

        [DescriptionAttribute("The style type to apply to the component design")]
        [CategoryAttribute("Style Options")]
        public AIStyleTypes StyleType
        {
            get { return _StyleType; }
            // Re-derives the working colours at once, so the next paint uses the new preset.
            set
            {
                _StyleType = value;
                UpdateColours();
            }
        }

        [DescriptionAttribute("The custom blend 'From' colour for the top panel (curved header)")]
        [CategoryAttribute("Style Options")]
        public Color TopBendFrom
        {
            get { return _TopBendFrom; }
            // Changing a custom colour also calls UpdateColours, but it only affects the working
            // colours when StyleType is _CUSTOM. Under a preset the value is just stored for
            // later.
            set
            {
                _TopBendFrom = value;
                UpdateColours();
            }
        }

        [DescriptionAttribute("The custom blend 'To' colour for the top panel (curved header)")]
        [CategoryAttribute("Style Options")]
        public Color TopBendTo
        {
            get { return _TopBendTo; }
            set
            {
                _TopBendTo = value;
                UpdateColours();
            }
        }

        [DescriptionAttribute("The custom blend 'From' colour for the main panel")]
        [CategoryAttribute("Style Options")]
        public Color MainBendFrom
        {
            get { return _MainBendFrom; }
            set
            {
                _MainBendFrom = value;
                UpdateColours();
            }
        }

        [DescriptionAttribute("The custom blend 'To' colour for the main panel")]
        [CategoryAttribute("Style Options")]
        public Color MainBendTo
        {
            get { return _MainBendTo; }
            set
            {
                _MainBendTo = value;
                UpdateColours();
            }
        }

        [DescriptionAttribute("The height of the top curve panel")]
        [CategoryAttribute("Style Options")]
        public int TopPanelHeight
        {
            get
            {
                return _TopPanelHeight;
            }
            // Values under 5 become 5, and a value taller than the control becomes a quarter of
            // the current Height. For example, with Height 100, setting 150 gives 25 and setting 3
            // gives 5. The check uses Height at the moment of setting.
            set
            {
                _TopPanelHeight = value;
                if (_TopPanelHeight < 5)
                {
                    _TopPanelHeight = 5;
                }
                if (_TopPanelHeight > this.Height)
                {
                    _TopPanelHeight = this.Height / 4;
                }
            }
        }

        [DescriptionAttribute("The width of the top curve panel")]
        [CategoryAttribute("Style Options")]
        public int TopPanelWidth
        {
            get
            {
                return _TopPanelWidth;
            }
            // Same clamping against Width, falling back to a third: with Width 90, setting 120
            // gives 30 and setting 2 gives 5.
            set
            {
                _TopPanelWidth = value;
                if (_TopPanelWidth < 5)
                {
                    _TopPanelWidth = 5;
                }
                if (_TopPanelWidth > this.Width)
                {
                    _TopPanelWidth = this.Width / 3;
                }
            }
        }

        [DescriptionAttribute("The color of the panels border")]
        [CategoryAttribute("Style Options")]
        public Color BorderColor
        {
            get { return _BorderColor; }
            set { _BorderColor = value; }
        }

        /// <summary>
        /// Override BackColor property to make it not-browsable
        /// </summary>
        [Obsolete("Not supported in AITabPanel")]
        [Browsable(false)]
        public override Color BackColor
        {
            // Still reads and writes the base value, so existing code that sets it keeps compiling
            // with a warning. The attributes only hide it from the property grid.
            get
            {
                return base.BackColor;
            }
            set
            {
                base.BackColor = value;
            }
        }

        /// <summary>
        /// Override BackgroundImage property to make it not-browsable
        /// </summary>
        [Obsolete("Not supported in AITabPanel")]
        [Browsable(false)]
        public override Image BackgroundImage
        {
            get
            {
                return base.BackgroundImage;
            }
            set
            {
                base.BackgroundImage = value;
            }
        }

        /// <summary>
        /// Override BackgroundImageLayout property to make it not-browsable
        /// </summary>
        [Obsolete("Not supported in AITabPanel")]
        [Browsable(false)]
        public override ImageLayout BackgroundImageLayout
        {
            get
            {
                return base.BackgroundImageLayout;
            }
            set
            {
                base.BackgroundImageLayout = value;
            }
        }

        [DescriptionAttribute("The DPI (dots per inch) of the form design (advanced developers only)")]
        [CategoryAttribute("Style Options")]
        [Browsable(false)]
        public float DesignDPI
        {
            get
            {
                return _designDPI;
            }
            // Anything outside 5 to 400 falls back to 96, the standard Windows DPI. For example, 0
            // and 500 both become 96, while 120 stays 120.
            set
            {
                _designDPI = value;
                if (_designDPI < 5.0f)
                {
                    _designDPI = 96.0f;
                }
                if (_designDPI > 400.0f)
                {
                    _designDPI = 96.0f;
                }
            }
        }
        #endregion

        #region "METHODS"
        /// <summary>
        /// Copies one preset's tab pair and body pair into the four working fields. The checks
        /// compare against distinct enum values, so at most one branch runs. A value outside the
        /// enum leaves the previous colours in place.
        /// </summary>
        private void UpdateColours()
        {
            if (_StyleType == AIStyleTypes._XP)
            {
                _FromColor = XPBlendFrom;
                _ToColor = XPBlendTo;
                _FromColorB = XPBlendFromB;
                _ToColorB = XPBlendToB;
            }
            if (_StyleType == AIStyleTypes._VISTA)
            {
                _FromColor = VistaBlendFrom;
                _ToColor = VistaBlendTo;
                _FromColorB = VistaBlendFromB;
                _ToColorB = VistaBlendToB;
            }
            if (_StyleType == AIStyleTypes._BUSINESS)
            {
                _FromColor = BusinessBlendFrom;
                _ToColor = BusinessBlendTo;
                _FromColorB = BusinessBlendFromB;
                _ToColorB = BusinessBlendToB;
            }
            if (_StyleType == AIStyleTypes._AI1)
            {
                _FromColor = AI1BlendFrom;
                _ToColor = AI1BlendTo;
                _FromColorB = AI1BlendFromB;
                _ToColorB = AI1BlendToB;
            }
            // _CUSTOM takes the tab gradient from the TopBend pair and the body gradient from the
            // MainBend pair.
            if (_StyleType == AIStyleTypes._CUSTOM)
            {
                _FromColor = _TopBendFrom;
                _ToColor = _TopBendTo;
                _FromColorB = _MainBendFrom;
                _ToColorB = _MainBendTo;
            }
        }

        #endregion

        /// <summary>
        /// Paints in three layers: body fill, tab fill, then outlines of both on top, so no fill
        /// covers a border. Every path, region, brush and pen made here is disposed at the end. The
        /// Graphics belongs to the paint event and is not disposed.
        /// </summary>
        protected override void OnPaint(PaintEventArgs e)
        {
            if (_InUpdate)
                return;
            Graphics ctrlG = e.Graphics;
            base.OnPaint(e);
            int _width;
            int _height;
            _width = this.Width;
            _height = this.Height;
            GraphicsPath myGraph = new GraphicsPath();
            // A 2-pixel inset keeps the outline inside the client area.
            int left = 2;
            int top = 2;

            // Corner size grows with height: a 200-pixel panel gives (200 - 4) / 18 = 10. A result
            // below 4 is forced to 2, so a 60-pixel panel, which computes 3, gets 2.
            int ovalDimA = (_height - (2 * top)) / 18;
            if (ovalDimA < 4)
            {
                ovalDimA = 2;
            }

            // Four corner arcs run clockwise from top-left. AddArc joins each arc to the previous
            // one with a straight line, so the top, right and bottom edges come free and only the
            // left edge is added explicitly. The bottom sits at height - 4, not height - 2.
            myGraph.AddArc(left, top, ovalDimA, ovalDimA, 180, 90);
            myGraph.AddArc(_width - left - ovalDimA, top, ovalDimA, ovalDimA, 270, 90);
            myGraph.AddArc(_width - left - ovalDimA, _height - top * 2 - ovalDimA, ovalDimA, ovalDimA, 0, 90);
            myGraph.AddArc(left, _height - top * 2 - ovalDimA, ovalDimA, ovalDimA, 90, 90);
            myGraph.AddLine(left, _height - top * 2 - ovalDimA, left, top + ovalDimA / 2);

            Region bodyRegion;
            bodyRegion = new Region(myGraph);



            LinearGradientBrush bodyBrush;
            // ForwardDiagonal runs the gradient across the whole control rectangle, from the
            // top-left corner in _ToColorB to the bottom-right in _FromColorB.
            bodyBrush = new LinearGradientBrush(new Rectangle(0, 0, _width, _height), _ToColorB,
              _FromColorB, LinearGradientMode.ForwardDiagonal);
            // A two-point blend from factor 0 at the start to 1 at the end, which is a plain
            // linear ramp.
            float[] blendFactors = { 0f, 1f };
            float[] blendPositions = { 0f, 1f };
            Blend bodyBlend = new Blend();
            bodyBlend.Factors = blendFactors;
            bodyBlend.Positions = blendPositions;
            bodyBrush.Blend = bodyBlend;
            ctrlG.FillRegion(bodyBrush, bodyRegion);
            // Scales the header by runtime DPI over design DPI. Designed at 96 and shown at 144
            // DPI, a height of 30 becomes 144 / 96 * 30 = 45. With DesignDPI still 0, no scaling
            // happens.
            float dpi = e.Graphics.DpiX;
            int headerHeight = _TopPanelHeight;
            if (_designDPI > 0.0f)
                headerHeight = (int)(dpi / _designDPI * headerHeight);
            int headerWidth = _TopPanelWidth;
            if (_designDPI > 0.0f)
                headerWidth = (int)(dpi / _designDPI * headerWidth);
            int bendheight;
            // The shoulder curves are half the header tall. bendslope is their width and bendleft
            // is the tab's offset from the left edge.
            bendheight = headerHeight / 2;
            int bendslope;
            bendslope = 6;
            int bendleft;
            bendleft = 8;

            GraphicsPath bendGraph = new GraphicsPath();
            // The tab outline starts at the top-left shoulder: a quarter arc from the top of an
            // ellipse 6 wide at x = 8 down to its right side.
            bendGraph.AddArc(bendleft, top, bendslope, bendheight, 270, 90);
            GraphicsPath bendGraph2 = new GraphicsPath();
            // This arc runs from the bottom of its ellipse round to the left. It is reversed so it
            // heads toward the bottom edge and continues the outline in the same direction, and
            // AddPath with connect true joins it to the first arc.
            bendGraph2.AddArc(bendleft + bendslope, top + (bendheight / 2), bendslope, bendheight, 90, 90);
            bendGraph2.Reverse();
            bendGraph.AddPath(bendGraph2, true);
            // Bottom edge of the tab sits at top + bendheight/2 + bendheight. With a header height
            // of 30, bendheight is 15, so y = 2 + 7 + 15 = 24, and the edge runs from x = 20 to x
            // = 20 + headerWidth.
            bendGraph.AddLine(bendleft + (bendslope * 2), top + (bendheight / 2) + (bendheight), bendleft + (bendslope * 2) + headerWidth, top + (bendheight / 2) + (bendheight));
            // Reuses the second path for the lower-right curve, again reversed so the outline
            // keeps its direction.
            bendGraph2.Reset();
            bendGraph2.AddArc((bendleft + (bendslope * 2) + headerWidth), top + (bendheight / 2), bendslope, bendheight, 0, 90);
            bendGraph2.Reverse();
            bendGraph.AddPath(bendGraph2, true);
            // The right shoulder rises back to the top. The final line returns along the top from
            // x = 32 + headerWidth to x = 8, closing the tab.
            bendGraph.AddArc((bendleft + (bendslope * 3) + headerWidth), top, bendslope, bendheight, 180, 90);
            bendGraph.AddLine((bendleft + (bendslope * 4) + headerWidth), top, bendleft, top);
            Region bendRegion;
            bendRegion = new Region(bendGraph);

            LinearGradientBrush bendBrush;
            // The tab gradient spans the full control width and TopPanelHeight, which is the
            // unscaled header height, not headerHeight.
            bendBrush = new LinearGradientBrush(new Rectangle(0, 0, _width, TopPanelHeight), _FromColor,
              _ToColor, LinearGradientMode.ForwardDiagonal);


            // Smoothing is switched on only after the body fill. The tab fill and every outline
            // are antialiased, but the body fill uses the Graphics' prior mode.
            ctrlG.SmoothingMode = SmoothingMode.HighQuality;
            ctrlG.FillRegion(bendBrush, bendRegion);

            //BORDER DRAW
            Pen bendPen;
            bendPen = new Pen(_BorderColor);
            // Outlines the tab along the same path that was filled.
            ctrlG.DrawPath(bendPen, bendGraph);

            Pen p1 = new Pen(_BorderColor);
            // The body border is stroked piece by piece: four corner arcs, then four straight
            // edges that start and end ovalDimA / 2 in from each corner, where the arcs end.
            ctrlG.DrawArc(p1, left, top, ovalDimA, ovalDimA, 180, 90);
            ctrlG.DrawArc(p1, _width - left - ovalDimA, top, ovalDimA, ovalDimA, 270, 90);
            ctrlG.DrawArc(p1, _width - left - ovalDimA, _height - top * 2 - ovalDimA, ovalDimA, ovalDimA, 0, 90);
            ctrlG.DrawArc(p1, left, _height - top * 2 - ovalDimA, ovalDimA, ovalDimA, 90, 90);
            ctrlG.DrawLine(p1, left + ovalDimA / 2, top, _width - left - ovalDimA / 2, top);
            ctrlG.DrawLine(p1, left + ovalDimA / 2, _height - top * 2, _width - left - ovalDimA / 2, _height - top * 2);
            ctrlG.DrawLine(p1, left, top + ovalDimA / 2, left, _height - top * 2 - ovalDimA / 2);
            ctrlG.DrawLine(p1, _width - left, top + ovalDimA / 2, _width - left, _height - top * 2 - ovalDimA / 2);
            myGraph.Dispose();
            bodyRegion.Dispose();
            bodyBrush.Dispose();
            bendGraph.Dispose();
            bendGraph2.Dispose();
            bendRegion.Dispose();
            bendBrush.Dispose();
            bendPen.Dispose();
            p1.Dispose();
        }



        /// <summary>
        /// Only forwards to Panel and adds no behaviour of its own.
        /// </summary>
        protected override void OnResize(EventArgs eventargs)
        {
            base.OnResize(eventargs);
        }


    }

}
