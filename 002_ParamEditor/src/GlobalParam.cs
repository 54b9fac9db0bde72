/*
 * Keeps process-wide static settings: a font, password text and flag, and numeric type codes.
 */
using System;

class GlobalParam
{
    public static System.Drawing.Font font;
    public static string m_strUserPWD = "";
    public static bool m_bPassPerm = false;
    public static UInt16 ScrewType = 0;
    public static UInt16 SysUnitType = 0;
    public static UInt16 DecPoint = 3;
    public static UInt16 SeriesType = 1;
}
