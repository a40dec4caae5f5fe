/*
 * Tests two convex polygons for overlap using separating axes, where polygon A also moves by a
 * velocity. PolygonCollision takes each edge normal of both polygons as an axis, projects both
 * polygons onto it with ProjectPolygon and measures the gap with IntervalDistance. A gap on any
 * axis rules out overlap now, and a gap after A's interval is stretched by the velocity rules out
 * overlap after the move. The axis with the smallest overlap, scaled by that overlap, gives the
 * push-out translation.
 */
using System;

namespace EvraTo.Framework.EnvironmentalManagement.ViewModel.Maps
{
    /// <summary>
    /// Separating-axis test of two convex polygons, one of them moving with a given velocity.
    /// </summary>
    public static class Collision
    {
        /// <summary>
        /// Whether the polygons overlap now, whether they will overlap after moving by the velocity,
        /// and the translation that pushes polygon A out of polygon B.
        /// </summary>
        public class PolygonCollisionResult
        {
            public bool WillIntersect { get; set; }

            public bool Intersect { get; set; }

            public Vector MinimumTranslationVector { get; set; }
        }

        public static PolygonCollisionResult PolygonCollision(Polygon polygonA, Polygon polygonB, Vector velocity)
        {
            // Both flags start true and are only ever cleared; one separating axis is enough to
            // clear either.
            var result = new PolygonCollisionResult { Intersect = true, WillIntersect = true };
            polygonA.BuildEdges();
            polygonB.BuildEdges();
            int edgeCountA = polygonA.Edges.Count;
            int edgeCountB = polygonB.Edges.Count;
            float minIntervalDistance = float.PositiveInfinity;
            var translationAxis = new Vector();

            // Indices below edgeCountA pick A's edges and the rest pick B's, so every edge of both
            // polygons yields one axis.
            for (int edgeIndex = 0; edgeIndex < edgeCountA + edgeCountB; edgeIndex++)
            {
                Vector edge = edgeIndex < edgeCountA ? polygonA.Edges[edgeIndex] : polygonB.Edges[edgeIndex - edgeCountA];
                // Normalizing keeps projections, and so the final overlap, in the polygons' own
                // length units.
                var axis = new Vector(-edge.Y, edge.X).GetNormalized();

                float minA, maxA, minB, maxB;
                ProjectPolygon(axis, polygonA, out minA, out maxA);
                ProjectPolygon(axis, polygonB, out minB, out maxB);
                if (IntervalDistance(minA, maxA, minB, maxB) > 0)
                {
                    result.Intersect = false;
                }

                // A's interval is stretched toward the motion: with A at [0,2] and a projection of
                // -3 it becomes [-3,2].
                float velocityProjection = axis.DotProduct(velocity);
                if (velocityProjection < 0)
                {
                    minA += velocityProjection;
                }
                else
                {
                    maxA += velocityProjection;
                }

                float intervalDistance = IntervalDistance(minA, maxA, minB, maxB);
                if (intervalDistance > 0)
                {
                    result.WillIntersect = false;
                }

                // Once both flags are false, no later axis can change the answer.
                if (!result.Intersect && !result.WillIntersect)
                {
                    break;
                }

                intervalDistance = Math.Abs(intervalDistance);
                if (intervalDistance < minIntervalDistance)
                {
                    minIntervalDistance = intervalDistance;
                    translationAxis = axis;
                    // The axis is turned to point from B's center toward A's, so the translation
                    // pushes A away from B.
                    Vector d = polygonA.Center - polygonB.Center;
                    if (d.DotProduct(translationAxis) < 0)
                    {
                        translationAxis = -translationAxis;
                    }
                }
            }

            if (result.WillIntersect)
            {
                result.MinimumTranslationVector = translationAxis * minIntervalDistance;
            }

            return result;
        }

        private static float IntervalDistance(float minA, float maxA, float minB, float maxB)
        {
            // Positive is a gap and negative is overlap: A [0,2] with B [3,5] gives 1, A [0,4]
            // with B [3,5] gives -1.
            return minA < minB ? minB - maxA : minA - maxB;
        }

        private static void ProjectPolygon(Vector axis, Polygon polygon, out float min, out float max)
        {
            // The polygon needs at least one point; min and max start at the first point's
            // projection.
            float dotProduct = axis.DotProduct(polygon.Points[0]);
            min = dotProduct;
            max = dotProduct;
            for (int i = 0; i < polygon.Points.Count; i++)
            {
                dotProduct = polygon.Points[i].DotProduct(axis);
                if (dotProduct < min)
                {
                    min = dotProduct;
                }
                else if (dotProduct > max)
                {
                    max = dotProduct;
                }
            }
        }
    }
}
