/*
 * Samples a clamped B-spline from a list of control points. DrawQuasiB builds integer knots with k
 * repeated values at each end. DrawB steps the parameter by DT and sums each point weighted by its
 * Cox–de Boor basis value. DrawQuasiB3 uses k = 3; k acts as the order, since k = 1 is the step
 * function, so k = 3 gives quadratic pieces.
 */
using UnityEngine;
using System.Collections.Generic;

public class CQuasiBSpline
{
    public static void DrawQuasiB3(List<Vector2> points, float DT, List<Vector2> result)
    {
        DrawQuasiB(points, 3, DT, result);
    }

    // DeBoor-Cox递归求基函数
    static float DeBoorCox(int i, int k, float t, int[] T)
    {
        if (k == 1)
        {
            if (t >= T[i] && t < T[i + 1])
                return (float)1;
            else
                return (float)0;
        }

        // Cost doubles with each level of k, since every call makes two recursive calls.
        float a = DeBoorCox(i, k - 1, t, T);
        float b = DeBoorCox(i + 1, k - 1, t, T);

        float ax, bx;

        // Repeated knots make these denominators zero, and the term is taken as 0 in that case.
        if (T[i + k - 1] - T[i] == 0)
            ax = 0;
        else
            ax = (t - T[i]) / (T[i + k - 1] - T[i]);

        if (T[i + k] - T[i + 1] == 0)
            bx = 0;
        else
            bx = (T[i + k] - t) / (T[i + k] - T[i + 1]);

        float result = ax * a + bx * b;

        return result;
    }

    // nodeVector为结点矢量，points为输入的顶点，k为次数，result为输出所有点
    static void DrawQuasiB(List<Vector2> points, int k, float DT, List<Vector2> result)
    {
        result.Clear();
        int num = points.Count;

        // With 5 points and k = 3 the knots read are 0,0,0,1,2,3,3,3; the array's last slot is
        // never read. An empty list throws at nodeVector[num - 1].
        int[] nodeVector = new int[num + k + 1];
        for (int i = 0; i < k; ++i)
        {
            nodeVector[i] = 0;
        }
        for (int i = k; i < num; ++i)
        {
            nodeVector[i] = (i - k + 1);
        }
        for (int i = num; i < num + k; ++i)
        {
            nodeVector[i] = nodeVector[num - 1] + 1;
        }
        DrawB(points, k, DT, result, nodeVector);
    }

    // nodeVector为结点矢量，points为输入的顶点，k为次数，result为输出所有点
    static void DrawB(List<Vector2> points, int k, float DT, List<Vector2> result, int[] T)
    {
        int num = points.Count;

        // t runs from T[k-1], which is 0, up to the last knot value T[num]; DT must be positive
        // for the loop to end.
        for (float t = T[k - 1]; t <= T[num]; t += DT)
        {
            // The clamped curve ends exactly on the last point.
            if (t >= T[num])
            {
                result.Add(points[num - 1]);
                continue;
            }
            float x = 0;
            float y = 0;
            for (int i = 0; i < num; i++)
            {
                float temp = DeBoorCox(i, k, t, T);
                x += points[i].x * temp;
                y += points[i].y * temp;
            }
            result.Add(new Vector2(x, y));
        }
    }
}
