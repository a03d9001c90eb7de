/// <summary>
/// Drone kinds, flight moves, control modes and axes that the scripts share.
/// </summary>
public enum EDroneType { NONE, DRONE_FIGHTER, CODRONE }

public enum EMove { NONE, UP, DOWN, LEFT, RIGHT, FORWARD, BACKWARD, LEFT_TURN, RIGHT_TURN, RESET_YAW, LANDING }

public enum EMode { A, B, C, D }

public enum EAxis { X, Y, Z }
