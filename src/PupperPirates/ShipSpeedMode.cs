/*
 * Declares game enums for ship speed steps, speed-change and turn directions, and island kinds.
 */
namespace PupperPirates {
    public enum ShipSpeedMode {
        Slow,
        Medium,
        Fast
    }

    public enum ShipSpeedModeDirection {
        Slower = -1,
        Faster = 1
    }
    public enum IslandType {
        Normal,
        Hub,
        Boss
    }
    public enum TurnDirection {
        CounterClockWise = -1,
        Clockwise = 1
    }
}
