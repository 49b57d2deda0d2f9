/*
 * Reads desktop screen metrics from GDI. Each property opens a Graphics on the desktop (a zero
 * window handle), takes its device context, asks GetDeviceCaps for two values, releases the
 * context and returns a result. Nothing is cached, so every read repeats the native calls.
 */
using System.Drawing;
using GallaTor.Windows;

namespace GallaTor.Config
{
	/// <summary>
	/// Class pour récupérer les infos sur les monitor
	/// </summary>
	public static class MonitorInfo
	{
		/// <summary>
		/// Ratio pour les écrans zoomés
		/// </summary>
		public static float ScreenScalingFactor // 1.25 = 125%
		{
			get
			{
				using Graphics g = Graphics.FromHwnd(System.IntPtr.Zero);
				// The handle from GetHdc stays borrowed until ReleaseHdc below, which comes before
				// the using block disposes g.
				System.IntPtr desktop = g.GetHdc();

				int LogicalScreenHeight = SafeNativeMethods.GetDeviceCaps(desktop, Win32.DeviceCap.VERTRES);
				int PhysicalScreenHeight = SafeNativeMethods.GetDeviceCaps(desktop, Win32.DeviceCap.DESKTOPVERTRES);
				g.ReleaseHdc(desktop);

				// The float cast avoids integer division: a physical height of 1800 over a logical
				// 1440 gives 1.25, not 1.
				return (float)PhysicalScreenHeight / LogicalScreenHeight;
			}
		}

		/// <summary>
		/// Résolution réelle physique
		/// </summary>
		public static Size PhysicalScreenSize
		{
			get
			{
				using Graphics g = Graphics.FromHwnd(System.IntPtr.Zero);
				System.IntPtr desktop = g.GetHdc();

				// The DESKTOP values give the physical resolution, unlike HORZRES and VERTRES,
				// which give the logical resolution that LogicalScreenSize reads.
				int PhysicalScreenWidth = SafeNativeMethods.GetDeviceCaps(desktop, Win32.DeviceCap.DESKTOPHORZRES);
				int PhysicalScreenHeight = SafeNativeMethods.GetDeviceCaps(desktop, Win32.DeviceCap.DESKTOPVERTRES);
				g.ReleaseHdc(desktop);

				return new Size(PhysicalScreenWidth, PhysicalScreenHeight);
			}
		}

		/// <summary>
		/// Résolution logique
		/// </summary>
		public static Size LogicalScreenSize
		{
			get
			{
				using Graphics g = Graphics.FromHwnd(System.IntPtr.Zero);
				System.IntPtr desktop = g.GetHdc();

				int LogicalScreenWidth = SafeNativeMethods.GetDeviceCaps(desktop, Win32.DeviceCap.HORZRES);
				int LogicalScreenHeight = SafeNativeMethods.GetDeviceCaps(desktop, Win32.DeviceCap.VERTRES);
				g.ReleaseHdc(desktop);

				return new Size(LogicalScreenWidth, LogicalScreenHeight);
			}
		}
	}
}
