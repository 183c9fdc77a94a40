// Stand-in for Farseer Physics 3.3 shapes, vertices, factories and polygon tools: the members that the
// game calls, computed from their input. CreatePolygon outlines the bounding box of the opaque pixels,
// so every outline is convex and ConvexPartition gives it back whole.
using System.Collections.Generic;
using FarseerPhysics.Collision.Shapes;
using FarseerPhysics.Common;
using FarseerPhysics.Dynamics;
using Microsoft.Xna.Framework;

namespace FarseerPhysics.Collision.Shapes
{
    public abstract class Shape
    {
        public float Density { get; protected set; }

        /// <summary>
        /// The point, in the body's frame, lies in the shape.
        /// </summary>
        public abstract bool TestPoint(Vector2 point);
    }

    public class PolygonShape : Shape
    {
        public Vertices Vertices { get; private set; }

        public PolygonShape(Vertices vertices, float density)
        {
            Vertices = vertices;
            Density = density;
        }

        /// <summary>
        /// Convex outline of either winding: the point lies on one side of every edge.
        /// </summary>
        public override bool TestPoint(Vector2 point)
        {
            bool left = false, right = false;
            for (int i = 0; i < Vertices.Count; i++)
            {
                Vector2 a = Vertices[i];
                Vector2 b = Vertices[(i + 1) % Vertices.Count];
                float cross = (b.X - a.X) * (point.Y - a.Y) - (b.Y - a.Y) * (point.X - a.X);
                left |= cross > 0;
                right |= cross < 0;
            }
            return Vertices.Count > 2 && !(left && right);
        }
    }

    public class CircleShape : Shape
    {
        public float Radius { get; private set; }

        public CircleShape(float radius, float density)
        {
            Radius = radius;
            Density = density;
        }

        public override bool TestPoint(Vector2 point)
        {
            return point.LengthSquared() <= Radius * Radius;
        }
    }

    public class EdgeShape : Shape
    {
        public Vector2 Vertex1 { get; private set; }
        public Vector2 Vertex2 { get; private set; }

        public EdgeShape(Vector2 start, Vector2 end)
        {
            Vertex1 = start;
            Vertex2 = end;
        }

        /// <summary>
        /// An edge has no area, so it holds no point.
        /// </summary>
        public override bool TestPoint(Vector2 point)
        {
            return false;
        }
    }
}

namespace FarseerPhysics.Common
{
    public class Vertices : List<Vector2>
    {
        public Vertices()
        {
        }

        public Vertices(IEnumerable<Vector2> vertices) : base(vertices)
        {
        }

        /// <summary>
        /// The centre of the polygon's area.
        /// </summary>
        public Vector2 GetCentroid()
        {
            Vector2 sum = Vector2.Zero;
            float area = 0;
            for (int i = 0; i < Count; i++)
            {
                Vector2 a = this[i];
                Vector2 b = this[(i + 1) % Count];
                float cross = a.X * b.Y - b.X * a.Y;
                area += cross;
                sum += (a + b) * cross;
            }
            return sum / (3 * area);
        }

        public void Translate(ref Vector2 value)
        {
            for (int i = 0; i < Count; i++)
                this[i] += value;
        }

        public void Scale(ref Vector2 value)
        {
            for (int i = 0; i < Count; i++)
                this[i] *= value;
        }
    }

    public static class PolygonTools
    {
        /// <summary>
        /// The outline of the bounding box of the pixels whose alpha is not zero, in pixels.
        /// </summary>
        public static Vertices CreatePolygon(uint[] data, int width, bool holeDetection)
        {
            int minX = width, minY = int.MaxValue, maxX = -1, maxY = -1;
            for (int i = 0; i < data.Length; i++)
            {
                if ((data[i] >> 24) == 0)
                    continue;
                int x = i % width, y = i / width;
                minX = System.Math.Min(minX, x);
                maxX = System.Math.Max(maxX, x);
                minY = System.Math.Min(minY, y);
                maxY = System.Math.Max(maxY, y);
            }
            Vertices outline = new Vertices();
            if (maxX < 0)
                return outline;
            outline.Add(new Vector2(minX, minY));
            outline.Add(new Vector2(maxX + 1, minY));
            outline.Add(new Vector2(maxX + 1, maxY + 1));
            outline.Add(new Vector2(minX, maxY + 1));
            return outline;
        }
    }
}

namespace FarseerPhysics.Common.PolygonManipulation
{
    public static class SimplifyTools
    {
        /// <summary>
        /// Drops each point nearer than the distance to the last point kept.
        /// </summary>
        public static Vertices ReduceByDistance(Vertices vertices, float distance)
        {
            Vertices kept = new Vertices();
            foreach (Vector2 point in vertices)
            {
                if (kept.Count == 0 || Vector2.Distance(kept[kept.Count - 1], point) >= distance)
                    kept.Add(point);
            }
            return kept;
        }
    }
}

namespace FarseerPhysics.Common.Decomposition
{
    public static class BayazitDecomposer
    {
        /// <summary>
        /// The outlines here are convex, so the partition is the outline itself.
        /// </summary>
        public static List<Vertices> ConvexPartition(Vertices vertices)
        {
            return new List<Vertices> { new Vertices(vertices) };
        }
    }
}

namespace FarseerPhysics.Factories
{
    public static class BodyFactory
    {
        public static Body CreateRectangle(World world, float width, float height, float density)
        {
            Vertices box = new Vertices();
            box.Add(new Vector2(-width / 2, -height / 2));
            box.Add(new Vector2(width / 2, -height / 2));
            box.Add(new Vector2(width / 2, height / 2));
            box.Add(new Vector2(-width / 2, height / 2));
            Body body = new Body(world);
            body.CreateFixture(new PolygonShape(box, density));
            return body;
        }

        public static Body CreateEdge(World world, Vector2 start, Vector2 end)
        {
            Body body = new Body(world);
            body.CreateFixture(new EdgeShape(start, end));
            return body;
        }

        public static Body CreateCompoundPolygon(World world, List<Vertices> list, float density)
        {
            Body body = new Body(world);
            foreach (Vertices vertices in list)
                body.CreateFixture(new PolygonShape(vertices, density));
            return body;
        }
    }
}
