/*
 * Sizes and places WPF windows relative to the primary work area. TransferWindowSize scales a
 * design size to the work area height while keeping its aspect ratio, and TransferWindowPostion
 * either centers the window using the size set on it or places it at given coordinates.
 */
using System.Windows;

namespace LanviVo
{
    public static class C_ScreenView
    {
        /// <summary>
        /// Device pixels per WPF unit horizontally; stays 1.0 until InitScreenDPI runs, and is 1.5
        /// at 150% scaling.
        /// </summary>
        internal static double ScreenDPI = 1.0;
        internal static double DisplayMulti = 0.798d;

        public static void InitScreenDPI(Window In_Window)
        {
            ScreenDPI = PresentationSource.FromVisual(In_Window).CompositionTarget.TransformToDevice.M11;
        }

        public static Size TransferWindowSize(Window In_Window, double Width, double Height)
        {
            DisplayMulti = 0.95;
            // Example: work area height 1080 and Height 1000 give 1080 / 2160 * 1000 * 0.95 = 475,
            // and Width 1600 then gives 760.
            double Out_Height = SystemParameters.WorkArea.Height / 2160 * Height * DisplayMulti;
            double Out_Width = Out_Height * (Width / Height);

            // If too wide, the width is cut to the work area width and the height is recomputed
            // from the same aspect ratio.
            if (Out_Width > SystemParameters.WorkArea.Width)
            {
                double Multi = SystemParameters.WorkArea.Width / Out_Width;
                Out_Width = Out_Width * Multi;
                Out_Height = Out_Width / (Width / Height);
            }

            if (In_Window != null)
            {
                In_Window.Width = Out_Width;
                In_Window.Height = Out_Height;
            }

            return new Size(Out_Width, Out_Height);
        }

        public static void TransferWindowPostion(Window In_Window, double In_Left, double In_Top)
        {
            if (In_Window != null)
            {
                In_Window.WindowStartupLocation = WindowStartupLocation.Manual;
                // Left and top both zero mean the window is centered in the work area rather than
                // placed at the origin.
                if ((In_Left == 0) && (In_Top == 0))
                {
                    // Before the window is rendered its actual size is 0: use the size set on it.
                    double Out_Width = In_Window.ActualWidth > 0 ? In_Window.ActualWidth : In_Window.Width;
                    double Out_Height = In_Window.ActualHeight > 0 ? In_Window.ActualHeight : In_Window.Height;
                    if (!double.IsNaN(Out_Width) && !double.IsNaN(Out_Height))
                    {
                        In_Window.Left = SystemParameters.WorkArea.Left + (SystemParameters.WorkArea.Width - Out_Width) / 2;
                        In_Window.Top = SystemParameters.WorkArea.Top + (SystemParameters.WorkArea.Height - Out_Height) / 2;
                    }
                }
                else
                {
                    In_Window.Left = In_Left;
                    In_Window.Top = In_Top;
                }
            }
        }
    }
}
