/*
 * Static helpers with no shared state. They give the angle of a direction against the x axis in
 * the XY plane (signed or 0–360), the distance between two points in that plane, a coroutine that
 * calls an action after a delay, a timestamp in seconds since 1970, and a log of how many
 * milliseconds an action takes.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Diagnostics;
using UnityEngine;

public class MyFunction
{
    /// <summary>
    /// 返回角度（-180，180）
    /// </summary>
    /// <param name="direction">方向</param>
    public static float Angle180(Vector3 direction)
    {
        // Z is dropped so only the XY direction counts. Vector3.Angle is unsigned (0 to 180), and
        // the sign of y decides which side the direction is on.
        direction.z = 0;
        Vector3.Angle(direction, Vector3.right);
        // y ≥ 0 keeps the positive angle, so (-1, 0) gives 180 and (0, -1) gives -90.
        if (direction.y >= 0)
        {
            return Vector3.Angle(direction, Vector3.right);
        }
        else
        {
            return Vector3.Angle(direction, Vector3.right) * -1;
        }
    }
    /// <summary>
    /// 返回角度（0，360）
    /// </summary>
    /// <param name="direction"></param>
    public static float Angle360(Vector3 direction)
    {
        direction.z = 0;
        Vector3.Angle(direction, Vector3.right);
        if (direction.y >= 0)
        {
            return Vector3.Angle(direction, Vector3.right);
        }
        else
        {
            // Maps the lower half to 180–360, so (0, -1) gives 270 instead of -90.
            return 360 - Vector3.Angle(direction, Vector3.right);
        }
    }
    /// <summary>
    /// 计算两点距离
    /// </summary>
    public static float Distance(Vector3 pos1, Vector3 pos2)
    {
        // Z is zeroed on the copies, so the result is the planar distance: (0,0,5) to (3,4,0)
        // gives 5.
        pos1.z = 0;
        pos2.z = 0;
        return (pos1 - pos2).magnitude;
    }

    /// <summary>
    /// 执行某方法
    /// </summary>
    /// <param name="action">方法</param>
    /// <param name="DelayTime">执行时间</param>
    public static IEnumerator DelayDo(Action action, float DelayTime)
    {
        // Has effect only when passed to StartCoroutine on an active MonoBehaviour; the delay is
        // in scaled time.
        yield return new WaitForSeconds(DelayTime);
        action();
    }

    /// <summary>
    /// 当前时间转时间戳
    /// </summary>
    /// <param name="time"></param>
    /// <returns></returns>
    public static int ConvertDateTimeInt(System.DateTime time)
    {
        // ToLocalTime treats this unspecified DateTime as UTC, so startTime is the 1970 epoch in
        // local time. Subtracting it from a local time gives seconds since the epoch, truncated to
        // int.
        System.DateTime startTime = TimeZone.CurrentTimeZone.ToLocalTime(new System.DateTime(1970, 1, 1,0,0,0));
        return (int)(time - startTime).TotalSeconds;
    }

    /// <summary>
    /// Runs the action synchronously and logs the elapsed milliseconds as a number with no label.
    /// </summary>
    public static void PrintActionTime(Action action)
    {
        Stopwatch sw = new Stopwatch();
        sw.Start();
        action();
        sw.Stop();
        TimeSpan timespan = sw.Elapsed;
        double milliseconds = timespan.TotalMilliseconds;
        UnityEngine.Debug.Log(milliseconds);
    }   
}
