/*
 * Evaluates a cubic Bezier curve from two end points and two control points by applying one scalar
 * formula to X and Y separately.
 */
using System;
using System.Windows;

namespace Norrovio.OntologyDesigner.Common.Controls.Custom.DiagramEditor.Maths
{
    public class BezierSegment
    {
        private Point p1;
        private Point c1;
        private Point c2;
        private Point p2;

        /// <summary>
        /// Cubic Bernstein form: t = 0 yields p1, t = 1 yields p2, and t = 0.5 yields (p1 + 3*c1 +
        /// 3*c2 + p2) / 8.
        /// </summary>
        private double Bezier(double p1, double c1, double c2, double p2, double t)
        {
            return
                p2 * Math.Pow(t, 3) +
                3 * c2 * (1 - t) * Math.Pow(t, 2) +
                3 * c1 * Math.Pow(1 - t, 2) * t +
                p1 * Math.Pow(1 - t, 3);
        }

        public BezierSegment(Point p1, Point c1, Point c2, Point p2)
        {
            this.p1 = p1;
            this.c1 = c1;
            this.c2 = c2;
            this.p2 = p2;
        }

        public Point GetPoint(double t)
        {

            // Both ends of [0, 1] are accepted; any t outside that range throws.
            if (t < 0 || t > 1)
            {
                throw new ArgumentOutOfRangeException("t");
            }
            return new Point(Bezier(p1.X, c1.X, c2.X, p2.X, t), Bezier(p1.Y, c1.Y, c2.Y, p2.Y, t));
        }
    }
}
