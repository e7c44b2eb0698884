namespace Zalvalor
{
    /// <summary>
    /// The logger model. The logger reports it as one byte (GET_DEVICETYPE), so the values are
    /// fixed.
    /// </summary>
    enum DeviceType
    {
        T8K = 0,
        TH30K = 1,
        TH20K = 2,
        T16K = 3,
        T_LCD = 4,
        T8K_DRYICE = 5,
        T8K_BT = 6,
        T8K_PT100 = 7
    }

    /// <summary>
    /// The logger's state as one byte (GET_SYSTEM_STATUS). UNKNOWN is also used when it does not
    /// answer.
    /// </summary>
    enum DeviceSystemStates
    {
        UNKNOWN = 0,
        BLANK = 1,
        READY = 2,
        STOPPED = 3
    }

    /// <summary>
    /// The unit byte of the settings report (byte 50).
    /// </summary>
    enum TempMU
    {
        CELSIUS = 0,
        FAHRENHEIT = 1
    }

    enum SerialGroup
    {
    }
}
