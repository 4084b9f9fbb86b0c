// Plain stand-in of the share plug-in: no phone here, so the share sheet it would open is printed.
using System;

public class SPShareUtility {
	public static void ShareMedia(string caption, string message) {
		Console.WriteLine("Share sheet: " + caption + " | " + message);
	}
}
