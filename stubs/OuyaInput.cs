// A plain stand-in for the OUYA plugin's input: no OUYA controller is attached here.
public enum OuyaButton {
    O,
}

public enum OuyaPlayer {
    _01,
}

public static class OuyaInput {
    public static void SetContinuousScanning(bool scan) { }

    public static void UpdateControllers() { }

    public static bool GetButtonUp(OuyaButton button, OuyaPlayer player) {
        return false;
    }
}
