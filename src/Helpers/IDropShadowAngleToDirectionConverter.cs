/*
 * Maps a Direction to an angle, and an angle to the closest Direction.
 */
using WPFCommonControls;

namespace WPFPropertiesPanel.Helpers
{
    public interface IDropShadowAngleToDirectionConverter
    {
        double GetAngleFromDirection(Direction direction);

        Direction GetClosestDirectionToAngle(double angle);
    }
}
