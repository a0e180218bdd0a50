using System;
using FG101B_CommandDataManager.Definitions;

namespace FG101B_CommandDataManager.Interface
{
    /// <summary>
    /// Device ID and version are read-only; only the main and sub status can be set through this
    /// contract.
    /// </summary>
    public interface ICommandId
    {
        /// <summary>
        /// メインステータス
        /// </summary>
        MainStatusType MainStatus { get; set; }

        /// <summary>
        /// サブステータス
        /// </summary>
        SubStatusType SubStatus { get; set; }

        /// <summary>
        /// ID
        /// </summary>
        string Id { get; }

        /// <summary>
        /// バージョン
        /// </summary>
        string Version { get; }
    }
}
