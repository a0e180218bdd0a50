/*
 * Two-way lookup between command types and their two sub command bytes, backed by one static table
 * of seven entries.
 */
using System;
using System.Collections.Generic;
using System.Linq;

using FG101B_CommandDataManager.Definitions;

namespace FG101B_CommandDataManager.Utility
{
    internal class CommandTypeConverter
    {
        private static Dictionary<CommandType, List<byte>> commandList =
             new Dictionary<CommandType, List<byte>>
             {
                 { CommandType.Status, new List<byte> {0x00, 0x00 } },
                 { CommandType.Id, new List<byte> {0x00, 0x01 } },
                 { CommandType.MeasTemp, new List<byte> {0x05, 0x01 } },
                 { CommandType.LeakVolt, new List<byte> {0x05, 0x02 } },
                 { CommandType.TipEarthRes, new List<byte> {0x05, 0x03 } },
                 { CommandType.StartStop, new List<byte> {0x06, 0x01 } },
                 { CommandType.ChangeMode, new List<byte> {0x06, 0x10 } },
             };

        /// <summary>
        /// Scans the table comparing element by element; e.g. 05 02 gives LeakVolt, while an
        /// unlisted pair such as 07 00 gives Unknown.
        /// </summary>
        internal static CommandType ConvertCommand(List<byte> commandData)
        {
            CommandType resultCommand = CommandType.Unknown;

            foreach (var command in commandList)
            {
                if (command.Value.SequenceEqual(commandData))
                {
                    resultCommand = command.Key;
                    break;
                }
            }

            return resultCommand;
        }

        /// <summary>
        /// Returns null for types not in the table, and otherwise the table's own list, so callers
        /// must copy rather than modify it.
        /// </summary>
        internal static List<byte> ConvertCommand(CommandType commandType)
        {
            commandList.TryGetValue(commandType, out var bytes);
            return bytes;
        }
    }
}
