/*
 * Parses a tip-to-earth resistance reply: the first two ASCII data characters name the channel,
 * and the next four are the resistance, kept as text.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using FX973_DeviceCommunication.CodeDefinitions;

namespace FX973_DeviceCommunication.Results
{
    public class TipEarthResistanceResult : Response
    {
        public static TipEarthResistanceResult Create(IReadOnlyList<byte> response)
        {
            return new TipEarthResistanceResult(response);
        }

        public ChannelStatus MeasureChannel { get; }
        public string TipEarthResistance { get; }

        private TipEarthResistanceResult(IReadOnlyList<byte> response) : base(response)
        {
            // Any text other than "01", "02" or "03" maps to All, including the empty text that an
            // empty reply produces.
            switch (GetString(DataBytes, 0, 2))
            {
                case "01":
                    MeasureChannel = ChannelStatus.CH1;
                    break;
                case "02":
                    MeasureChannel = ChannelStatus.CH2;
                    break;
                case "03":
                    MeasureChannel = ChannelStatus.CH3;
                    break;
                default:
                    MeasureChannel = ChannelStatus.All;
                    break;
            }
            // The four characters from offset 2 are kept with spaces removed, so "  25" becomes
            // "25"; a short reply gives a shorter or empty string.
            TipEarthResistance = GetString(DataBytes, 2, 4);
        }

        private static string GetString(IEnumerable<byte> bytes, int offset, int size)
        {
            // Skip and Take stop at the end of the data, so short data produces no exception.
            return Encoding.ASCII.GetString(bytes.Skip(offset).Take(size).ToArray()).Replace(" ", "");
        }
    }
}
