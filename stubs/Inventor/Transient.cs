// Stand-in for the host application's API (namespace Inventor), written from the add-in's calls.
using System;
using System.Collections;
using System.Collections.Generic;

namespace Inventor
{
    /// <summary>
    /// Base of the host's collections: 1-based, as the callers index them.
    /// </summary>
    public class ItemList<T> : IEnumerable
    {
        internal readonly List<T> items = new List<T>();

        public int Count
        {
            get { return items.Count; }
        }

        public T this[int Index]
        {
            get { return items[Index - 1]; }
        }

        public IEnumerator GetEnumerator()
        {
            return items.GetEnumerator();
        }
    }

    public class ObjectsEnumerator : ItemList<object>
    {
        internal ObjectsEnumerator()
        {
        }

        internal ObjectsEnumerator(IEnumerable<object> objects)
        {
            items.AddRange(objects);
        }
    }

    public class ObjectCollection : ObjectsEnumerator
    {
        internal ObjectCollection()
        {
        }

        public void Add(object Item)
        {
            items.Add(Item);
        }

        public void Remove(int Index)
        {
            items.RemoveAt(Index - 1);
        }

        public void Clear()
        {
            items.Clear();
        }
    }

    /// <summary>
    /// Ordered name/value pairs; Name is read by 1-based position, Value by name.
    /// </summary>
    public class NameValueMap
    {
        private readonly List<KeyValuePair<string, object>> pairs = new List<KeyValuePair<string, object>>();

        internal NameValueMap()
        {
            Name = new Indexer<int, string>(i => pairs[i - 1].Key);
            Value = new Indexer<string, object>(FindValue);
        }

        public int Count
        {
            get { return pairs.Count; }
        }

        public Indexer<int, string> Name { get; }

        public Indexer<string, object> Value { get; }

        public void Add(string Name, object Value)
        {
            pairs.Add(new KeyValuePair<string, object>(Name, Value));
        }

        private object FindValue(string name)
        {
            foreach (var pair in pairs)
            {
                if (pair.Key == name)
                {
                    return pair.Value;
                }
            }
            throw new ArgumentException("No value named " + name);
        }
    }

    /// <summary>
    /// A read-only indexed property such as NameValueMap.Value[name] or Documents.ItemByName[name].
    /// </summary>
    public class Indexer<TKey, TValue>
    {
        private readonly Func<TKey, TValue> getter;

        internal Indexer(Func<TKey, TValue> getter)
        {
            this.getter = getter;
        }

        public TValue this[TKey key]
        {
            get { return getter(key); }
        }
    }

    public class Color
    {
        public int Red { get; set; }
        public int Green { get; set; }
        public int Blue { get; set; }
        public double Opacity { get; set; }
    }

    public class TransientObjects
    {
        internal TransientObjects()
        {
        }

        public NameValueMap CreateNameValueMap()
        {
            return new NameValueMap();
        }

        public ObjectCollection CreateObjectCollection(object Collection = null)
        {
            var result = new ObjectCollection();
            if (Collection is IEnumerable enumerable)
            {
                foreach (object item in enumerable)
                {
                    result.Add(item);
                }
            }
            return result;
        }

        public Color CreateColor(int Red, int Green, int Blue, double Opacity = 1.0)
        {
            return new Color { Red = Red, Green = Green, Blue = Blue, Opacity = Opacity };
        }
    }

    public class TransientGeometry
    {
        internal TransientGeometry()
        {
        }

        public Matrix CreateMatrix()
        {
            return new Matrix();
        }

        public Vector CreateVector(double XCoord = 0, double YCoord = 0, double ZCoord = 0)
        {
            return new Vector(XCoord, YCoord, ZCoord);
        }

        public Point CreatePoint(double XCoord = 0, double YCoord = 0, double ZCoord = 0)
        {
            return new Point(XCoord, YCoord, ZCoord);
        }

        public Point2d CreatePoint2d(double XCoord = 0, double YCoord = 0)
        {
            return new Point2d(XCoord, YCoord);
        }
    }

    public class Vector
    {
        internal Vector(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }

        public Vector Copy()
        {
            return new Vector(X, Y, Z);
        }
    }

    public class Point
    {
        internal Point(double x, double y, double z)
        {
            X = x;
            Y = y;
            Z = z;
        }

        public double X { get; set; }
        public double Y { get; set; }
        public double Z { get; set; }
    }

    public class Point2d
    {
        internal Point2d(double x, double y)
        {
            X = x;
            Y = y;
        }

        public double X { get; set; }
        public double Y { get; set; }

        public Point2d Copy()
        {
            return new Point2d(X, Y);
        }
    }

    /// <summary>
    /// 4x4 homogeneous transformation, rows and columns 1-based; the translation is column 4.
    /// </summary>
    public class Matrix
    {
        private readonly double[,] cells = new double[4, 4];

        internal Matrix()
        {
            for (int i = 0; i < 4; i++)
            {
                cells[i, i] = 1.0;
            }
        }

        public double get_Cell(int Row, int Column)
        {
            return cells[Row - 1, Column - 1];
        }

        public void set_Cell(int Row, int Column, double Value)
        {
            cells[Row - 1, Column - 1] = Value;
        }

        public Vector Translation
        {
            get { return new Vector(cells[0, 3], cells[1, 3], cells[2, 3]); }
        }

        public void SetTranslation(Vector Translation, bool ResetRotation = false)
        {
            if (ResetRotation)
            {
                for (int r = 0; r < 3; r++)
                {
                    for (int c = 0; c < 3; c++)
                    {
                        cells[r, c] = r == c ? 1.0 : 0.0;
                    }
                }
            }
            cells[0, 3] = Translation.X;
            cells[1, 3] = Translation.Y;
            cells[2, 3] = Translation.Z;
        }

        /// <summary>
        /// this = Matrix * this
        /// </summary>
        public void PreMultiplyBy(Matrix Matrix)
        {
            SetCells(Multiply(Matrix.cells, cells));
        }

        public Matrix Copy()
        {
            var copy = new Matrix();
            copy.SetCells(cells);
            return copy;
        }

        private void SetCells(double[,] values)
        {
            Array.Copy(values, cells, 16);
        }

        private static double[,] Multiply(double[,] a, double[,] b)
        {
            var result = new double[4, 4];
            for (int r = 0; r < 4; r++)
            {
                for (int c = 0; c < 4; c++)
                {
                    double sum = 0;
                    for (int k = 0; k < 4; k++)
                    {
                        sum += a[r, k] * b[k, c];
                    }
                    result[r, c] = sum;
                }
            }
            return result;
        }
    }
}
