/*
 * Division that returns 0 instead of infinity or NaN when the divisor is exactly zero.
 */
using UnityEngine;

public static class SpHelper
{
    public static float Divide(float a, float b)
    {
        return b != 0.0f ? a / b : 0.0f;
    }
}
