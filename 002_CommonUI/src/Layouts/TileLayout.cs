using System.Windows.Forms;
using CommonUI.Windows;

namespace CommonUI.Layouts
{
    /// <summary>
    /// Tiles windows in a grid of equal tiles, row-major and column first. Rows that overflow one
    /// screen continue on the next in Screen.AllScreens order.
    /// </summary>
    public class TileLayout: Layout
    {
        #region Constructors (1)
        public TileLayout() : base("TileLayout")
        {
            // With this on, adding a window re-tiles every window.
            this.ApplyOnWindowAdd = true; // When we add a window, lay out everything again        
            
            
        }
        #endregion Constructors
        #region Methods (2)
        public override void Apply(BaseWindow [] windows)
        {
            Screen [] screens = Screen.AllScreens;
            int monitorId = 0; // primary monitor for now

            // The grid is sized from the first screen in AllScreens and assumed to fit every other
            // screen.
            System.Drawing.Rectangle workArea = screens[monitorId].WorkingArea;

            // assume rectangular screen)
            int count = windows.Length;
            if (count == 0)
                return;

            // Assume all windows are size the same on the screen so measure the first one.

            double defaultWidth = windows[0].MinWidth;
            double defaultHeight = windows[0].MinHeight;
            double screenLeft = workArea.Left;
            double screenTop = workArea.Top;
            double height = workArea.Height;
            double width = workArea.Width;
            // Every tile takes the first window's aspect ratio. An unrendered window falls back to
            // its minimum size ratio, or the screen's ratio.
            double ratio = (windows[0].ActualWidth) / (windows[0].ActualHeight);
            if (double.IsNaN(ratio) || double.IsInfinity(ratio) || ratio <= 0)
                ratio = (defaultWidth > 0 && defaultHeight > 0) ? defaultWidth / defaultHeight : width / height;

            double screenRatio = width / height;

            // First, look at some approximations of what would probably work.
            double windowsCount = UseMultipleDisplays == false ? count : count / (double)screens.Length;

            // A special condition goes here for layouts of 1 and 2
            // We don't want them 1/n wide and n times their minimum height, because
            // they are reasonably inclined to arrange themselves now that we have found
            // the best row/column set for them.
            if(windowsCount < 4)
            {
                windowsCount = 4.0;
            }

            // Square root of the per-screen count: 4 windows give 2, which estimates the rows and
            // columns before the aspect correction.
            double gridSideEstimate = System.Math.Sqrt(windowsCount);
            // Scales the tile height so the grid's shape follows the screen's ratio against the
            // window's ratio.
            double guessGridRatio = System.Math.Sqrt(screenRatio / ratio); // Take the ratio of the grid and compare to the ratio of our window.

            double tileHeight = GetMaxValue(height * guessGridRatio / gridSideEstimate, defaultHeight);
            double tileWidth = ratio * tileHeight;

            if (CommonUI.Service.WindowLayoutService.FromService.OpenWindowsMinSize == true)
            {
                tileWidth = defaultWidth;
                tileHeight = defaultHeight;
            }
            // Find our count of windows required for a given height or width.
            double yCount = height / tileHeight;
            double xCount = width / tileWidth;

            int idealColCount = (int)xCount;
            // The unused fraction of a column. If 3.5 columns fit, 3 are used and the fill is 1/7.
            double windowFillX = (xCount - idealColCount) / xCount;

            int idealRowCount = (int)(yCount);
            double windowFillY = (yCount - idealRowCount) / yCount;

            // Simple: Estimate based on ratio of windows/pixel
            if (windowFillX > windowFillY)
            {
                idealColCount += 1;
                tileWidth = GetMaxValue(width / idealColCount, defaultWidth);
                tileHeight = tileWidth / ratio;
               
                // fix for when we have very few windows
                if (idealColCount * idealRowCount < windowsCount)
                {
                    idealRowCount += 1;
                    tileHeight = GetMaxValue(height / idealRowCount, defaultHeight);
                    tileWidth = tileHeight * ratio;
                }
            }
            else if(windowFillY > windowFillX)
            {
                idealRowCount += 1;
                tileHeight = GetMaxValue(height / idealRowCount, defaultHeight);
                tileWidth = tileHeight * ratio;
                if (idealColCount * idealRowCount < windowsCount)
                {
                    idealColCount += 1;
                    tileWidth = GetMaxValue(width / idealColCount, defaultWidth);
                    tileHeight = tileWidth / ratio;
                }
            }
            

            // We now have our columns and rows and can arrange all windows.
           
            // multiple screens - assume evenly distributed windows
            int i;
            int x;
            int y;
            // Slots cover every screen. Windows past this total get no slot and are left unmoved.
            int maxWindows = idealColCount * idealRowCount * screens.Length;

            for (i = 0; i < maxWindows; ++i)
            {
                BaseWindow window = null;
                if (i < windows.Length)
                {
                    window = windows[i];
                }

                x = i % idealColCount;
                y = (i / idealColCount);
                // Each block of idealRowCount rows goes on the next screen, with y reset to that
                // screen's top.
                monitorId = (y / idealRowCount);
                if (monitorId > 0)
                {
                    y -= (idealRowCount * monitorId);
                }

                workArea = screens[monitorId].WorkingArea;

                screenLeft = workArea.Left;
                screenTop = workArea.Top;
                height = workArea.Height;
                width = workArea.Width;


                // Tile size is truncated to whole pixels before multiplying, so the grid can fall
                // a few pixels short of the working area.
                System.Drawing.Rectangle rect = new System.Drawing.Rectangle((int)screenLeft + x * (int)tileWidth, (int)screenTop + y * (int)tileHeight, (int)tileWidth, (int)tileHeight);

                
                
                if (window != null)
                {                   

                    // The slot index becomes the record's position, even if another record already
                    // holds it.
                    LayoutRecord layoutRecord = this.GetLayoutRecord(window, false);
                    if (layoutRecord == null)
                    {
                        layoutRecord = new LayoutRecord(window.WindowLayoutIdentifier, i,
                                            new System.Drawing.Rectangle(rect.Left, rect.Top, rect.Width, rect.Height));
                        this.Records.Add(layoutRecord);
                    }
                    else
                    {
                        layoutRecord.SetPosition(i,
                            new System.Drawing.Rectangle(rect.Left, rect.Top, rect.Width, rect.Height));
                    }

                    // This passes through the base apply, so each tile is still clamped to a
                    // visible screen.
                    this.ApplyLayoutRecord(window, layoutRecord);
                    window.Visibility = System.Windows.Visibility.Visible;
                }
            }
        }

        private double GetMaxValue(double a, double b)
        {
            if (a > b)
            {
                return a;
            }

            return b;
        }
        #endregion Methods
    }
}
