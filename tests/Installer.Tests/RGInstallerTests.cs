/*
 * Checks RGInstaller.Install against real temporary folders: each test writes files into a media
 * folder and an installed folder, runs the installer with them as sourcedir and targetdir, then
 * reads files back from the installed folder. xUnit builds a new instance per test, so each test
 * gets fresh folders from the field initializers, and Dispose deletes both trees recursively.
 */
namespace Installer.Tests
{
    public class RGInstallerTests : System.IDisposable
    {
        private readonly string media = NewFolder();
        private readonly string installed = NewFolder();

        private static string NewFolder()
        {
            string path = System.IO.Path.Combine(System.IO.Path.GetTempPath(), System.IO.Path.GetRandomFileName());
            System.IO.Directory.CreateDirectory(path);
            return path;
        }

        private static void Write(string folder, string relativePath, string content)
        {
            string path = System.IO.Path.Combine(folder, relativePath);
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(path));
            System.IO.File.WriteAllText(path, content);
        }

        private void Install(bool withSourceDir)
        {
            RGInstaller installer = new RGInstaller();
            installer.Context = new System.Configuration.Install.InstallContext();
            // Only the third test leaves sourcedir out, to check that nothing is copied without
            // it.
            if (withSourceDir)
                installer.Context.Parameters["sourcedir"] = media + System.IO.Path.DirectorySeparatorChar;
            installer.Context.Parameters["targetdir"] = installed + System.IO.Path.DirectorySeparatorChar;
            installer.Install(new System.Collections.Hashtable());
        }

        private string Installed(string relativePath)
        {
            return System.IO.File.ReadAllText(System.IO.Path.Combine(installed, relativePath));
        }

        [Xunit.Fact]
        public void InstallCopiesTheMediaIntoTheInstalledFolder()
        {
            // The list covers root files and nested Help, NetHelp and DemoData folders. Each
            // file's content is its own path, so a wrong or swapped copy fails the comparison.
            string[] files = { "RetailGraph.bak", "db.sys", "DemoData/Sales.csv", "Help/index.htm", "Help/Guide/Images/logo.gif", "NetHelp/toc.xml", "NetHelp/Web/default.htm" };
            foreach (string file in files)
                Write(media, file, "media " + file);
            // A stale RetailGraph.bak and an existing DemoData folder are set up first, so the
            // install must overwrite the file and reuse the folder.
            Write(installed, "RetailGraph.bak", "older");
            System.IO.Directory.CreateDirectory(System.IO.Path.Combine(installed, "DemoData"));

            Install(true);

            foreach (string file in files)
                Xunit.Assert.Equal("media " + file, Installed(file));
        }

        [Xunit.Fact]
        public void InstallKeepsAnInstalledDbSys()
        {
            Write(media, "db.sys", "media");
            Write(installed, "db.sys", "installed");

            Install(true);

            // db.sys is copied in the first test, where no installed copy exists. Here the
            // existing copy must be left as it is.
            Xunit.Assert.Equal("installed", Installed("db.sys"));
        }

        [Xunit.Fact]
        public void InstallWithoutSourceDirCopiesNothing()
        {
            Write(media, "RetailGraph.bak", "media");

            Install(false);

            // Empty means no file and no folder was created under the target.
            Xunit.Assert.Empty(System.IO.Directory.GetFileSystemEntries(installed));
        }

        public void Dispose()
        {
            System.IO.Directory.Delete(media, true);
            System.IO.Directory.Delete(installed, true);
        }
    }
}
