/*
 * Generic helpers for two-dimensional arrays: copying one, transposing a matrix, and turning a
 * one-dimensional array into a single column.
 */
namespace PELMEVO
{
    public class MyGenerics<T>
    {
        /// <summary>
        /// Copies element by element into a new array of the same shape; for reference types the
        /// elements themselves are shared and only the array is new.
        /// </summary>
        public static T[,] arrayDeepCopy(T[,] toCopy)
        {
            int x = toCopy.GetLength(0);
            int y = toCopy.GetLength(1);
            T[,] ret = new T[x, y];
            for (int i = 0; i < x; i++)
            {
                for (int j = 0; j < y; j++)
                {
                    ret[i, j] = toCopy[i, j];
                }
            }
            return ret;
        }

        public static T[,] transposeMatrix(T[,] matrix)
        {
            int x = matrix.GetLength(0);
            int y = matrix.GetLength(1);
            // An x-by-y input becomes y-by-x; a 2x3 matrix gives a 3x2 result with ret[2, 1] =
            // matrix[1, 2].
            T[,] ret = new T[y, x];
            for (int i = 0; i < y; i++)
            {
                for (int j = 0; j < x; j++)
                {
                    ret[i, j] = matrix[j, i];
                }
            }
            return ret;
        }

        public static T[,] transposeArray(T[] array)
        {
            int x = array.GetLength(0);
            // A length-n array becomes an n-by-1 column, so the inner loop runs once per element.
            T[,] ret = new T[x, 1];
            for (int i = 0; i < x; i++)
            {
                for (int j = 0; j < 1; j++)
                {
                    ret[i, j] = array[i];
                }
            }
            return ret;
        }
    }
}
