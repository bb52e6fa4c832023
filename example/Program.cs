/*
 * Logs the manifest path given as the first argument, prints the machine's location, then
 * deserializes that JSON file into an InstallObj and prints the fields of its Root and Root.Module
 * to the console. The path is required, so running with no arguments fails on args[0].
 */
using System;
using System.IO;
using System.Runtime.Serialization.Json;

namespace LanviVo
{
    class Program
    {
        static void Main(string[] args)
        {
            Log.LibLogWriter(String.Format("Example reads {0}", args[0]));
            Console.WriteLine(String.Format("Location : {0}", RegionAndLanguageHelper.GetMachineCurrentLocation()));

            InstallObj install;
            using (FileStream stream = File.OpenRead(args[0]))
            {
                // The stream can be closed right after this call because ReadObject has already
                // built the whole object graph from it.
                install = (InstallObj)new DataContractJsonSerializer(typeof(InstallObj)).ReadObject(stream);
            }
            Console.WriteLine(String.Format("Title : {0}", install.Root.Title));
            Console.WriteLine(String.Format("UpdateStatus : {0}", install.Root.UpdateStatus));
            Console.WriteLine(String.Format("Date : {0}", install.Root.Date));
            // If the manifest has no Module object, Module stays null and this line throws.
            Console.WriteLine(String.Format("URL : {0}", install.Root.Module.URL));
            Console.WriteLine(String.Format("Version : {0}", install.Root.Module.Version));
            Console.WriteLine(String.Format("CheckSum : {0}", install.Root.Module.CheckSum));
        }
    }
}
