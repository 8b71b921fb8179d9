using System;

namespace GameEngine
{
    static class Geometry
    {
        /// <summary>
        /// Picks the pair test from the runtime types of both shapes. Each pair is listed once, and
        /// the loop also tries the operands swapped. A pair with no test in either order throws.
        /// </summary>
        public static bool AreCollidersTouching(Shape a, Shape b)
        {
            // The second pass runs with a and b exchanged, so a pair such as Circle and Rect
            // reaches the Rect branch.
            for(int i = 0; i < 2; i++)
            {
                if(a is Rect)
                {
                    if (b is Rect)
                        return RectRect(a as Rect, b as Rect);

                    if (b is Circle)
                        return RectCircle(a as Rect, b as Circle);

                    if (b is InverseCircle)
                        return InverseCircleRect(b as InverseCircle, a as Rect);

                    if (b is InverseRect)
                        return InverseRectRect(b as InverseRect, a as Rect);
                }

                if(a is Circle)
                {
                    if (b is Circle)
                        return CircleCircle(a as Circle, b as Circle);

                    if (b is InverseCircle)
                        return InverseCircleCircle(b as InverseCircle, a as Circle);

                    if (b is InverseRect)
                        return InverseRectCircle(b as InverseRect, a as Circle);
                }

                if(a is InverseCircle)
                {
                    if (b is InverseCircle)
                        return InverseCircleInverseCircle(a as InverseCircle, b as InverseCircle);

                    if (b is InverseRect)
                        return InverseCircleInverseRect(a as InverseCircle, b as InverseRect);
                }

                if(a is InverseRect)
                {
                    if (b is InverseRect)
                        return InverseRectInverseRect(a as InverseRect, b as InverseRect);
                }

                // Swap the operands so the second pass can match the reversed order.
                Shape shapeSwap = a;
                a = b;
                b = shapeSwap;
            }

            // Reached only when neither order matched a case.
            throw new ArgumentException("No case was specified to handle collision between a " + a.ToString() + " and a " + b.ToString());
        }

        #region Colliders
        /// <summary>
        /// Check if a rectangle is overlapping another rectangle
        /// </summary>
        /// <param name="a">Rectangle 1</param>
        /// <param name="b">Rectangle 2</param>
        /// <returns>If both rectangles overlap</returns>
        static bool RectRect(Rect a, Rect b)
        {
            // Axis-aligned boxes overlap unless one axis has a gap. The comparisons are strict, so
            // edges that touch count as overlap.
            if (a.bottomRight.y < b.topLeft.y) return false;
            if (b.bottomRight.y < a.topLeft.y) return false;
            if (a.topLeft.x > b.bottomRight.x) return false;
            if (b.topLeft.x > a.bottomRight.x) return false;

            return true;
        }

        /// <summary>
        /// Check if a rectangle is NOT overlapping another rectangle
        /// </summary>
        static bool InverseRectRect(InverseRect inverseRect, Rect rect)
        {
            if(rect.topLeft.x < inverseRect.topLeft.x) return true;
            if(rect.topLeft.y < inverseRect.topLeft.y) return true;
            if(rect.bottomRight.x > inverseRect.bottomRight.x) return true;
            if(rect.bottomRight.y > inverseRect.bottomRight.y) return true;

            return false;
        }

        /// <summary>
        /// Check if a rectangle is overlapping a circle
        /// </summary>
        /// <param name="rect">Rectangle</param>
        /// <param name="circle">Circle</param>
        /// <returns>If the rectangle and circle overlap</returns>
        static bool RectCircle(Rect rect, Circle circle)
        {
            // Gives the point of the rectangle nearest to the circle's center. A center inside the
            // rectangle gives itself, so the distance is 0.
            Vector closestPointOnRect = rect.Clamp(circle.worldCenter);

            // Comparing squared lengths avoids a square root. Strict less-than means touching does
            // not count: a center at (5,0), a right edge at x=3 and a radius of 2 give 4, which is
            // not < 4.
            float distance = (circle.worldCenter - closestPointOnRect).MagnitudeSqr;

            if (distance < circle.worldRadius * circle.worldRadius) return true;

            return false;
        }

        /// <summary>
        /// Check if a circle is NOT overlapping a rectangle
        /// </summary>
        /// <param name="inverse">Circle</param>
        /// <param name="rect">Rectangle</param>
        static bool InverseCircleRect(InverseCircle inverse, Rect rect)
        {
            // The rect's corner farthest from the inverse center: on each axis, the edge farther
            // from it. Inverse center (0,0) and a rect from (-1,2) to (3,4) give (3,4).
            Vector c = inverse.worldCenter;
            Vector farthestPointOnRect = new Vector(c.x - rect.topLeft.x > rect.bottomRight.x - c.x ? rect.topLeft.x : rect.bottomRight.x,
                                                    c.y - rect.topLeft.y > rect.bottomRight.y - c.y ? rect.topLeft.y : rect.bottomRight.y);

            float distance = (farthestPointOnRect - c).Magnitude;

            return distance > inverse.worldRadius;
        }

        /// <summary>
        /// Check if a rectangle is NOT overlapping a circle
        /// </summary>
        /// <param name="inverseRect">Rectangle</param>
        /// <param name="circle">Circle</param>
        static bool InverseRectCircle(InverseRect inverseRect, Circle circle)
        {
            // True as soon as the circle reaches past any edge. With topLeft.x=0, radius 2 and
            // center x=1.5, 0+2 > 1.5 gives true.
            if (inverseRect.topLeft.x + circle.worldRadius > circle.worldCenter.x) return true;
            if (inverseRect.topLeft.y + circle.worldRadius > circle.worldCenter.y) return true;
            if (inverseRect.bottomRight.x - circle.worldRadius < circle.worldCenter.x) return true;
            if (inverseRect.bottomRight.y - circle.worldRadius < circle.worldCenter.y) return true;

            return false;
        }

        /// <summary>
        /// Check if a circle is overlapping another circle
        /// </summary>
        /// <param name="a">First circle</param>
        /// <param name="b">Second circle</param>
        /// <returns>If the 2 circles overlap</returns>
        static bool CircleCircle(Circle a, Circle b)
        {
            // Sum of the radii. The test uses <=, so circles that exactly touch count as
            // overlapping.
            float radius = a.worldRadius + b.worldRadius;

            return (a.worldCenter - b.worldCenter).MagnitudeSqr <= radius * radius;
        }

        /// <summary>
        /// Check if a circle is not overlapping another circle
        /// </summary>
        /// <param name="inverse">Circle 1</param>
        /// <param name="circle">Circle 2</param>
        /// <returns>If the 2 Circles do NOT overlap</returns>
        static bool InverseCircleCircle(InverseCircle inverse, Circle circle)
        {
            // Distance from the inverse center to the far side of the circle. An offset of 3 plus
            // a radius of 2 gives 5, so an inverse radius of 4 reports contact.
            float distance = (circle.worldCenter - inverse.worldCenter).Magnitude + circle.worldRadius;

            return distance > inverse.worldRadius;
        }

        static bool InverseCircleInverseCircle(InverseCircle a, InverseCircle b)
        {
            return true;
        }

        static bool InverseCircleInverseRect(InverseCircle a, InverseRect b)
        {
            return true;
        }

        static bool InverseRectInverseRect(InverseRect a, InverseRect b)
        {
            return true;
        }
        #endregion
    }
}
