/*
 * Command identifiers, each with a bracketed label. Only types with sub command bytes in
 * CommandTypeConverter can be built or recognised; the others convert to null bytes.
 */
namespace FG101B_CommandDataManager.Definitions
{
    public enum CommandType
    {
        /// <summary>
        /// Default value, reported for null, incomplete or unrecognised received data.
        /// </summary>
        Unknown = 0,
        Status = 1,                                 //[A]
        Id = 2,                                     //[B]
        OprMode = 3,                                //[C]
        CfMode = 4,                                 //[D]

        MeasTemp = 5,                               //[E1]
        LeakVolt = 6,                               //[E2]
        TipEarthRes = 7,                            //[E3]
        CounterNum = 8,                             //[E4]

        MeasTempCur = 9,                            //[E5]
        LeakVoltCur = 10,                           //[E6]
        TipEarthResCur = 11,                        //[E7]

        StartStop = 12,                             //[F1]
        ChangeMode = 13,                            //[F2]
        ClearCounter = 14,                          //[F3]
        Modify = 15,                                //[F4]
        ErrStat = 16,                               //[F5]
    }
}
