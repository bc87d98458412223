using System.Globalization;

public class DefIDUtil
{
	/// <summary>
	/// Reads a chart def ID as a hexadecimal number, e.g. "2A" gives 42; "-1" or anything that is
	/// not hexadecimal gives -1.
	/// </summary>
	public static long GetDefIDFromHexString(string inDefID)
	{
		long value;
		if (long.TryParse(inDefID, NumberStyles.HexNumber, CultureInfo.InvariantCulture, out value))
		{
			return value;
		}
		return -1;
	}
}
