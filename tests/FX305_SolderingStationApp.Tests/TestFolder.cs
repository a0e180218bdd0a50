using System;
using System.IO;
using FX305_SolderingStationApp;
using FX305_SolderingStationApp.Interface;

// The program's types refer to WPF assemblies that Mono does not have; Mono has crashed when test
// classes loaded them on several threads at once, so the classes here run one after another.
[assembly: Xunit.CollectionBehavior(DisableTestParallelization = true)]

namespace FX305_SolderingStationApp.Tests
{
	/// <summary>
	/// A temporary folder for result files and a settings object of its own station id, both
	/// removed afterwards. The common settings file, which every settings object writes, starts
	/// empty and gets its former contents back.
	/// </summary>
	internal sealed class TestFolder : IDisposable
	{
		private readonly IApplicationSetting _common = ApplicationSettingReaderWriter.Create(string.Empty, string.Empty);
		private readonly string _commonData;

		public TestFolder()
		{
			Path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "fx305app-" + Guid.NewGuid().ToString("N"));
			Directory.CreateDirectory(Path);
			_commonData = _common.IsLocalSettingFileExist ? _common.LocalsettingFileData : null;
			_common.ForceSaveLocalSettingFile(string.Empty);
			StationId = NewStationId();
			Setting = ApplicationSettingReaderWriter.Create("COMTEST", StationId);
		}

		public string Path { get; }
		public string StationId { get; }
		public IApplicationSetting Setting { get; }

		public static string NewStationId()
		{
			return Guid.NewGuid().ToString("N").Substring(0, 12);
		}

		public void Dispose()
		{
			Directory.Delete(Path, true);
			if (Setting.IsLocalSettingFileExist)
				File.Delete(Setting.LocalSettingFilePath);
			if (_commonData == null)
				File.Delete(_common.LocalSettingFilePath);
			else
				_common.ForceSaveLocalSettingFile(_commonData);
		}
	}
}
