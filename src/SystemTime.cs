/*
 * Gives wall-clock seconds from DateTime ticks, each 100 ns (hence × 0.0000001), plus seconds
 * elapsed since static initialization.
 */
using System;

public static class SystemTime
{
    public static double time
    {
        get
        {
            return DateTime.Now.Ticks * 0.0000001;
        }
    }

    public static double timeSinceLaunch
    {
        get
        {
            return time - _timeAtLaunch;
        }
    }

    /// <summary>
    /// Captured when the class's static fields initialize, not at process start.
    /// </summary>
    private static double _timeAtLaunch = time;
}
