/*
 * Converts in both directions between the eight directions of a drop shadow and their angles in
 * degrees, using one static lookup table. An angle is first brought into the range 0 to 360, then
 * snapped to the nearest 45-degree step, and that step is looked up in the table.
 */
using WPFCommonControls;
using System.Collections.Generic;
using System.Linq;
using WPFPropertiesPanel.DataTypes;

namespace WPFPropertiesPanel.Helpers
{
    public class DropShadowAngleToDirectionConverter : IDropShadowAngleToDirectionConverter
    {
        /// <summary>
        /// Built once per type from the table below. Its angles are the eight multiples of 45 from
        /// 0 to 315, each used once, and the snapping lookup depends on that.
        /// </summary>
        private static readonly List<DropShadowAngle> _dropShadowAngleList = CreateDropShadowAngleList();

        private static List<DropShadowAngle> CreateDropShadowAngleList()
        {
            return new List<DropShadowAngle>
            {
                CreateDropShadowAngle(Direction.Top,        270.0),
                CreateDropShadowAngle(Direction.TopLeft,    225.0),
                CreateDropShadowAngle(Direction.TopRight,   315.0),
                CreateDropShadowAngle(Direction.Left,       180.0),
                CreateDropShadowAngle(Direction.Right,      000.0),
                CreateDropShadowAngle(Direction.Bottom,     090.0),
                CreateDropShadowAngle(Direction.BottomLeft, 135.0),
                CreateDropShadowAngle(Direction.BottomRight,045.0)
            };
        }

        private static DropShadowAngle CreateDropShadowAngle(Direction direction, double angle)
        {
            return new DropShadowAngle()
            {
                Direction = direction,
                Angle = angle
            };
        }

        public double GetAngleFromDirection(Direction direction)
        {
            // A direction missing from the table makes First throw InvalidOperationException.
            return _dropShadowAngleList.Where(x => x.Direction == direction).Select(x => x.Angle).First();
        }

        public Direction GetClosestDirectionToAngle(double angle)
        {
            // The C# remainder keeps the sign, so -30 stays -30 here, and the next step raises it
            // to 330.
            angle %= 360.0;
            if (angle < 0.0)
            {
                angle += 360.0;
            }

            const double arcSize = 45.0;
            const double halfArcSize = arcSize / 2;        
            const int howManySectionsArcIsDivided = 8;            
            
            // Adding half a step rounds to the nearest sector. For 350: 372.5 / 45 = 8.28,
            // truncated to 8, wrapped by % 8 to 0, which is Right. For 330: 7.83 becomes 7, which
            // is 315, TopRight. A NaN or infinite angle stays NaN here, and the checked cast
            // throws OverflowException.
            var directionAngle = checked((int)((angle + halfArcSize) / arcSize)) % howManySectionsArcIsDivided * arcSize;
            return _dropShadowAngleList.Where(x => x.Angle == directionAngle).Select(x => x.Direction).FirstOrDefault();
        }
    }
}
