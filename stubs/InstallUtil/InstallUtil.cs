// A plain stand-in for the Windows Installer / InstallUtil host, which does not run here.
// It does the host's part only: InstallUtil.exe <installer assembly> /name=value ...
namespace InstallUtil
{
    static class Program
    {
        static void Main(string[] args)
        {
            System.Configuration.Install.InstallContext context = new System.Configuration.Install.InstallContext();
            for (int i = 1; i < args.Length; i++)
            {
                string[] pair = args[i].TrimStart('/', '-').Split(new[] { '=' }, 2);
                context.Parameters[pair[0]] = pair.Length > 1 ? pair[1] : "";
            }

            System.Reflection.Assembly assembly = System.Reflection.Assembly.LoadFrom(args[0]);
            foreach (System.Type type in assembly.GetExportedTypes())
            {
                object[] attributes = type.GetCustomAttributes(typeof(System.ComponentModel.RunInstallerAttribute), false);
                if (!typeof(System.Configuration.Install.Installer).IsAssignableFrom(type) || attributes.Length == 0
                    || !((System.ComponentModel.RunInstallerAttribute)attributes[0]).RunInstaller)
                    continue;

                System.Configuration.Install.Installer installer = (System.Configuration.Install.Installer)System.Activator.CreateInstance(type);
                installer.Context = context;
                System.Collections.Hashtable stateSaver = new System.Collections.Hashtable();
                // Install and Commit run in turn with no Rollback if Install throws, unlike
                // InstallUtil, which runs the installers as one transaction, rolls back on failure
                // and keeps the saved state in an .InstallState file.
                installer.Install(stateSaver);
                installer.Commit(stateSaver);
            }
        }
    }
}
