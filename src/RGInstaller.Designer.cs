namespace Installer
{
    [System.ComponentModel.RunInstaller(true)]
    public class RGInstaller : System.Configuration.Install.Installer
    {
        private System.ComponentModel.IContainer components;

        public RGInstaller()
        {
            InitializeComponent();
        }

        public override void Install(System.Collections.IDictionary stateSaver)
        {
            try
            {
                if (Context.Parameters.ContainsKey("sourcedir"))
                {
                    string sourceDir = Context.Parameters["sourcedir"];
                    string targetDir = Context.Parameters["targetdir"];

                    if (sourceDir.LastIndexOf(@"\") > 0)
                        sourceDir = sourceDir.Substring(0, sourceDir.LastIndexOf(@"\"));

                    if (targetDir.LastIndexOf(@"\") > 0)
                        targetDir = targetDir.Substring(0, targetDir.LastIndexOf(@"\"));

                    if (System.IO.File.Exists(sourceDir + "RetailGraph.bak"))
                    {
                        string targetPath = targetDir + "RetailGraph.bak";

                        if (System.IO.File.Exists(targetPath))
                            System.IO.File.Delete(targetPath);

                        System.IO.File.Copy(sourceDir + "RetailGraph.bak", targetPath);
                    }

                    if (System.IO.File.Exists(sourceDir + "db.sys"))
                    {
                        string targetPath = targetDir + "db.sys";

                        if (!System.IO.File.Exists(targetPath))
                            System.IO.File.Copy(sourceDir + "db.sys", targetPath);
                    }

                    if (System.IO.Directory.Exists(sourceDir + "DemoData"))
                    {
                        string[] files = System.IO.Directory.GetFiles(sourceDir + "DemoData");
                        foreach (string file in files)
                        {
                            string targetPath = targetDir + "DemoData" + file.Substring(file.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                            if (System.IO.File.Exists(targetPath))
                                System.IO.File.Delete(targetPath);

                            System.IO.File.Copy(file, targetPath);
                        }
                    }

                    if (System.IO.Directory.Exists(sourceDir + "Help"))
                    {
                        string helpTargetDir = targetDir + "Help";
                        string helpSourceDir = sourceDir + "Help";
                        System.IO.Directory.CreateDirectory(helpTargetDir);
                        CopyFiles(helpTargetDir, System.IO.Directory.GetFiles(helpSourceDir));

                        string[] directories = System.IO.Directory.GetDirectories(helpSourceDir);
                        foreach (string dir in directories)
                        {
                            //S1: create sub directories
                            System.IO.Directory.CreateDirectory(helpTargetDir + dir.Substring(dir.LastIndexOf(System.IO.Path.DirectorySeparatorChar)));

                            string sourcePath = helpSourceDir + dir.Substring(dir.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                            string[] files = System.IO.Directory.GetFiles(sourcePath);

                            //S2: copy files first
                            CopyFiles(helpTargetDir + dir.Substring(dir.LastIndexOf(System.IO.Path.DirectorySeparatorChar)), files);

                            //S3:copy directories
                            directories = System.IO.Directory.GetDirectories(sourcePath);
                            if (directories.Length != 0)
                                CopyDirectory(helpTargetDir + dir.Substring(dir.LastIndexOf(System.IO.Path.DirectorySeparatorChar)), helpSourceDir + dir.Substring(dir.LastIndexOf(System.IO.Path.DirectorySeparatorChar)), ref directories, dir);
                        }
                    }

                    if (System.IO.Directory.Exists(sourceDir + "NetHelp"))
                    {
                        targetDir = targetDir + "NetHelp";
                        sourceDir = sourceDir + "NetHelp";
                        System.IO.Directory.CreateDirectory(targetDir);
                        CopyFiles(targetDir, System.IO.Directory.GetFiles(sourceDir));

                        string[] directories = System.IO.Directory.GetDirectories(sourceDir);
                        foreach (string dir in directories)
                        {
                            //S1: create sub directories
                            System.IO.Directory.CreateDirectory(targetDir + dir.Substring(dir.LastIndexOf(System.IO.Path.DirectorySeparatorChar)));

                            string sourcePath = sourceDir + dir.Substring(dir.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                            string[] files = System.IO.Directory.GetFiles(sourcePath);

                            //S2: copy files first
                            CopyFiles(targetDir + dir.Substring(dir.LastIndexOf(System.IO.Path.DirectorySeparatorChar)), files);

                            //S3:copy directories
                            directories = System.IO.Directory.GetDirectories(sourcePath);
                            if (directories.Length != 0)
                                CopyDirectory(targetDir + dir.Substring(dir.LastIndexOf(System.IO.Path.DirectorySeparatorChar)), sourceDir + dir.Substring(dir.LastIndexOf(System.IO.Path.DirectorySeparatorChar)), ref directories, dir);
                        }
                    }
                }
            }
            catch { }

            base.Install(stateSaver);
        }

        static void CopyDirectory(string TargetPath, string SourcePath, ref string[] dir, string MainDir)
        {
            foreach (string subDir in dir)
            {
                string targetPath = TargetPath + subDir.Substring(subDir.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                if (System.IO.Directory.Exists(subDir))
                {
                    //S1: create sub directories
                    System.IO.Directory.CreateDirectory(targetPath);

                    string sourcePath = SourcePath + subDir.Substring(subDir.LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                    string[] files = System.IO.Directory.GetFiles(sourcePath);

                    //S2: copy files first
                    CopyFiles(targetPath, files);

                    //S3:copy directories
                    dir = System.IO.Directory.GetDirectories(sourcePath);
                    if (dir.Length != 0)
                        CopyDirectory(TargetPath + subDir.Substring(subDir.LastIndexOf(System.IO.Path.DirectorySeparatorChar)), SourcePath + subDir.Substring(subDir.LastIndexOf(System.IO.Path.DirectorySeparatorChar)), ref dir, MainDir);
                }
            }
        }

        static void CopyFiles(string Targetpath, string[] FileList)
        {
            for (int i = 0; i < FileList.Length; i++)
            {
                string targetPath = Targetpath + FileList[i].Substring(FileList[i].LastIndexOf(System.IO.Path.DirectorySeparatorChar));

                if (System.IO.File.Exists(targetPath))
                    System.IO.File.Delete(targetPath);

                System.IO.File.Copy(FileList[i], targetPath);
            }
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.components = new System.ComponentModel.Container();
        }
    }
}
