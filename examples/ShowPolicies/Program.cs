/*
 * Prints each public instance property of a MultiMediaAccessors object as "name = value". The
 * first argument picks the object: with no argument the shared instance comes from Initialize and
 * Settings, an integer selects a session id, and any other text is parsed as a Guid key.
 */
using System;
using System.Collections.Generic;
using System.Reflection;
using Obrotro.GroupPolicy.GpfxObjects;

namespace ShowPolicies
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            MultiMediaAccessors settings;
            int sessionId;
            if (args.Length == 0)
            {
                MultiMediaAccessors.Initialize();
                settings = MultiMediaAccessors.Settings;
            }
            else if (int.TryParse(args[0], out sessionId))
            {
                settings = new MultiMediaAccessors(sessionId);
            }
            else
            {
                // Guid.Parse throws FormatException for text that is neither an integer nor a
                // Guid, which ends the program.
                settings = new MultiMediaAccessors(Guid.Parse(args[0]));
            }

            foreach (PropertyInfo property in typeof(MultiMediaAccessors).GetProperties(BindingFlags.Public | BindingFlags.Instance))
            {
                object value = property.GetValue(settings);
                // A plain string is IEnumerable<char>, not IEnumerable<string>, so only string
                // lists are joined, e.g. a.example,b.example.
                IEnumerable<string> list = value as IEnumerable<string>;
                if (list != null)
                {
                    value = string.Join(",", list);
                }

                Console.WriteLine("{0} = {1}", property.Name, value);
            }
        }
    }
}
