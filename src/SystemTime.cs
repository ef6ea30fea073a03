using System;

public static class SystemTime
{
    public static double time
    {
        get
        {
            long ticks = DateTime.Now.Ticks;
            // Ticks are 100 ns units, so 10,000,000 ticks make one second.
            double time = ticks * 0.0000001;
            return time;
        }
    }

    public static double timeSinceLaunch
    {
        get
        {
            return time - _timeAtLaunch;
        }
    }

    private static double _timeAtLaunch = time;
}
