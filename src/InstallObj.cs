/*
 * Plain property holders describing an install: a root with update status, date and title, and a
 * module with its URL, version and checksum.
 */
namespace LanviVo
{
    public class InstallObj
    {
        public RootObj Root { get; set; }
    }

    public class RootObj
    {
        public bool UpdateStatus { get; set; }
        public string Date { get; set; }
        public string Title { get; set; }
        public Module Module { get; set; }
    }

    public class Module
    {
        public string URL { get; set; }
        public string Version { get; set; }
        public string CheckSum { get; set; }
    }
}
