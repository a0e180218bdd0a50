// Stand-in for the Windows API Code Pack's CommonOpenFileDialog and CommonSaveFileDialog, which
// no package registry here serves. It keeps only the members the FX-305 program calls and hands
// the work on to the framework's own dialogs: the Windows Forms folder browser for a folder pick,
// and the WPF (Microsoft.Win32) open and save file dialogs for files.
using System;
using System.Windows;

namespace Microsoft.WindowsAPICodePack.Dialogs
{
    public enum CommonFileDialogResult
    {
        Ok,
        Cancel
    }

    public sealed class CommonOpenFileDialog : IDisposable
    {
        private readonly string _title;

        public CommonOpenFileDialog(string title)
        {
            _title = title;
        }

        public bool IsFolderPicker { get; set; }
        public string InitialDirectory { get; set; }
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog(Window owner)
        {
            if (IsFolderPicker)
            {
                using (var folder = new System.Windows.Forms.FolderBrowserDialog { Description = _title, SelectedPath = InitialDirectory })
                {
                    if (folder.ShowDialog() != System.Windows.Forms.DialogResult.OK)
                        return CommonFileDialogResult.Cancel;
                    FileName = folder.SelectedPath;
                    return CommonFileDialogResult.Ok;
                }
            }

            var file = new Microsoft.Win32.OpenFileDialog { Title = _title, InitialDirectory = InitialDirectory };
            if (file.ShowDialog(owner) != true)
                return CommonFileDialogResult.Cancel;
            FileName = file.FileName;
            return CommonFileDialogResult.Ok;
        }

        public void Dispose()
        {
        }
    }

    public sealed class CommonSaveFileDialog : IDisposable
    {
        private readonly string _title;

        public CommonSaveFileDialog(string title)
        {
            _title = title;
        }

        public string DefaultFileName { get; set; }
        public string InitialDirectory { get; set; }
        public bool OverwritePrompt { get; set; } = true;
        public string FileName { get; private set; }

        public CommonFileDialogResult ShowDialog(Window owner)
        {
            var file = new Microsoft.Win32.SaveFileDialog
            {
                Title = _title,
                FileName = DefaultFileName,
                InitialDirectory = InitialDirectory,
                OverwritePrompt = OverwritePrompt
            };
            if (file.ShowDialog(owner) != true)
                return CommonFileDialogResult.Cancel;
            FileName = file.FileName;
            return CommonFileDialogResult.Ok;
        }

        public void Dispose()
        {
        }
    }
}
