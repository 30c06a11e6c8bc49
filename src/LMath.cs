/*
 * Returns the signed angle in degrees between two vectors, signed by which side of rotateNormal
 * their cross product points.
 */
using UnityEngine;

public static class LMath
{
    /// <summary> 绕着三维向量的法线(对准屏幕)求两个三维向量角度的包括符号的角度  </summary>
    /// <param name="forNormal">前一个三维向量</param>
    /// <param name="toNormal">后一个三维向量</param>
    /// <param name="rotateNormal">旋转法线</param>
    public static float GetToTargetRotateAngle(Vector3 forNormal, Vector3 toNormal, Vector3 rotateNormal)
    {
        float ABAngle = Vector3.Angle(forNormal, toNormal);
        Vector3 clockwiseDirection = Vector3.Cross(forNormal, toNormal);
        // Parallel or opposite inputs give a zero cross product, and Mathf.Sign(0) returns 1, so
        // those angles come out positive.
        float sign = Mathf.Sign(Vector3.Dot(clockwiseDirection, rotateNormal));
        return ABAngle * sign;
    }
}
