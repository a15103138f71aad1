/*
 * Two static helpers: one maps a 0..1 progress to an entry of an int table, and the other draws a
 * random index weighted by a float array.
 */
using UnityEngine;

namespace CustomUtil
{ 
    public class Stuff
    {
        public static int GetNumByProgress(float progr, int[] data)
        {
            if (progr < 0)
            {
                progr = 0;
            }
            else if (progr > 1)
            {
                progr = 1;
            }

            // Progress is clamped to 0..1 and the index is truncated. With 5 entries, 0.3 gives
            // index 1, and only exactly 1 reaches the last entry.
            return data[(int)((data.Length - 1) * progr)];
        }
    }

    public class ProbabilityState
    {
        // выбирает новое состояние на основе нехитрой вероятностной матрицы
        public static int GetNewState(float[] matrix, int curState)
        {
            // Draws a value up to the total weight and walks the running sum. With weights {1,2,1}
            // and a draw of 2.5, the sum 1 is too small, 3 is not, so index 1 is returned. The
            // last index is returned without adding its weight.
            float len = 0;
            int mSize = matrix.Length;
            for (int i = 0; i < mSize; i++)
                len += matrix[i];

            float ran = Random.Range(0, len);
            int gen = 0;
            len = matrix[0];

            while (len < ran)
            {
                gen++;
                if (gen == mSize-1)
                    break;
                len += matrix[gen];
            }

            return gen;
        }
    }
}
