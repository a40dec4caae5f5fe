/*
 * Holds an ordered list of vertices and derives from it the edge vectors, the average vertex
 * position and a text form, and can shift every vertex by an offset. Edges are cached and
 * recomputed only by BuildEdges, so after Points changes they must be rebuilt before Edges is
 * read. Offset moves all vertices by the same amount, so the edge vectors stay valid.
 */
using System;
using System.Collections.Generic;
using System.Linq;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Maps
{
    public class Polygon
    {
        private List<Vector> points = new List<Vector>();
        private List<Vector> edges = new List<Vector>();

        /// <summary>
        /// Edge i runs from vertex i to vertex i+1, and the last edge wraps back to vertex 0, so a
        /// triangle gives three edges. A single point gives one zero-length edge, and no points
        /// give no edges.
        /// </summary>
        public void BuildEdges()
        {
            edges.Clear();
            Vector p1, p2;
            for (int i = 0; i < points.Count; i++)
            {
                p1 = points[i];
                if (i + 1 >= points.Count)
                    p2 = points[0];
                else
                    p2 = points[i + 1];
                edges.Add(p2 - p1);
            }
        }
        public List<Vector> Edges { get { return edges; } }
        public List<Vector> Points { get { return points; } }

        /// <summary>
        /// This is the arithmetic mean of the vertices, not the area centroid; for example, (0,0),
        /// (4,0) and (4,2) sum to (8,2) and give (8/3, 2/3).
        /// </summary>
        public Vector Center
        {
            get
            {
                float totalX = 0, totalY = 0;
                for (int i = 0; i < points.Count; i++)
                {
                    totalX += (float)points[i].X;
                    totalY += (float)points[i].Y;
                }

                return new Vector(totalX / points.Count, totalY / points.Count);
            }
        }

        public void Offset(Vector v)
        {
            Offset((float)v.X, (float)v.Y);
        }
        public void Offset(float x, float y)
        {
            for (int i = 0; i < points.Count; i++)
            {
                Vector p = points[i];
                points[i] = new Vector(p.X + x, p.Y + y);
            }
        }

        /// <summary>
        /// Each vertex is wrapped in braces and separated by single spaces; an empty polygon gives
        /// an empty string.
        /// </summary>
        public override string ToString()
        {
            string ret = "";

            for (int i = 0; i < points.Count; i++)
            {
                if (ret != "") ret += " ";
                ret += "{" + points[i].ToString(true) + "}";
            }

            return ret;
        }
    }
}
