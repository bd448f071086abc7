namespace DockingWindows
{
	/// <summary>
	/// Win32 message numbers that the forms handle in WndProc.
	/// </summary>
	internal enum WindowsMessages
	{
		WM_NCHITTEST = 0x0084,
		WM_NCLBUTTONDOWN = 0x00A1
	}
}
