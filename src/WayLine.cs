/*
 * Turns the positions of this object's children into a sampled Bezier curve, using the children in
 * order as control points. GetPoint collects them and draw_bezier_curves steps t by 0.01, calling
 * the recursive interpolation for each sample.
 */
using System.Collections.Generic;
using UnityEngine;
using DG.Tweening;
using System;
[ExecuteInEditMode] 
public class WayLine : MonoBehaviour
{

    public Color mColor = Color.red;
    public Vector3[] GetPoint()
    {

        List<Vector3> pointsCornal = new List<Vector3>();
        for (int i = 0; i < transform.childCount; i++) 
        {
            pointsCornal.Add(transform.GetChild(i).position);
        }
        return draw_bezier_curves(pointsCornal.ToArray(), pointsCornal.Count, 0.01f);
    }
    public Vector3[] draw_bezier_curves(Vector3[] points, int count, float step)
    {
        List<Vector3> pointsCornal = new List<Vector3>();
        float t = 0;
        
        do
        {
            var pos = bezier_interpolation_func(t, points, count);
            // With step 0.01, t runs 0, 0.01 and onward while it stays at or below 1, giving
            // roughly a hundred points.
            t += step;
            pointsCornal.Add(pos);
        }
        while (t <= 1 && count > 1);
  
        return pointsCornal.ToArray();
    }

    public Vector3 bezier_interpolation_func(float t, Vector3[] points, int count)
    {

        if (count == 1)
        {
            return points[0];
        }

        // Each recursion blends neighbouring points at t, leaving one fewer point, until one point
        // is left. Only x and z are blended.
        Vector3[] points_buff = new Vector3[count];
        for (int i = 1; i < count; i++)
        {
            points_buff[i - 1].x = points[i - 1].x * (1 - t) + points[i].x * t;
            points_buff[i - 1].z = points[i - 1].z * (1 - t) + points[i].z * t;
        }
        return bezier_interpolation_func(t, points_buff, count - 1);
    }


}
