// Part of the SQL Server stand-in: stands in for SQL Server's query engine, for only the
// statements the restore tool (frmBak.cs) and the SMO stand-in send. It works on real files:
// Windows paths are mapped to local ones, and .bak files are plain text (see README).
using System;
using System.Collections.Generic;
using System.IO;
using System.Text.RegularExpressions;

namespace SqlServerStandIn
{
    internal static class Statements
    {
        delegate void Handler(TdsSession s, Match m, Dictionary<string, object> p);

        const string End = @"\s*;?\s*$";
        const string Bracketed = @"\[((?:[^\]]|\]\])+)\]";
        const string Quoted = @"'((?:[^']|'')*)'";

        static readonly (string Pattern, Handler Run)[] Known =
        {
            (@"^\s*select\s+@@version" + End, Version),
            (@"^\s*restore\s+filelistonly\s+from\s+disk\s*=\s*@(\w+)" + End, FileList),
            (@"^\s*if\s+not\s+exists\s*\(\s*select\s+\*\s+from\s+sys\.databases\s+where\s+name\s*=\s*@(\w+)\s*\)\s*"
                + @"create\s+database\s+" + Bracketed + @"\s+on\s+primary\s*"
                + @"\(\s*name\s*=\s*" + Bracketed + @"\s*,\s*filename\s*=\s*" + Quoted + @"[^)]*\)\s*"
                + @"log\s+on\s*\(\s*name\s*=\s*" + Bracketed + @"\s*,\s*filename\s*=\s*" + Quoted + @"[^)]*\)" + End, CreateDatabase),
            (@"^\s*select\s+count\s*\(\s*table_name\s*\)\s+from\s+information_schema\.tables\s+where\s+table_catalog\s*=\s*@(\w+)" + End, CountTables),
            (@"^\s*select\s+name\s*,\s*physical_name\s*,\s*type\s+from\s+sys\.master_files\s+where\s+database_id\s*=\s*db_id\s*\(\s*@(\w+)\s*\)\s+order\s+by\s+file_id" + End, MasterFiles),
            (@"^\s*restore\s+database\s+@(\w+)\s+from\s+disk\s*=\s*@(\w+)(?:\s+with\s+(.*?))?" + End, RestoreDatabase),
        };

        internal static void Execute(TdsSession s, string sql, Dictionary<string, object> p)
        {
            try
            {
                foreach (var statement in Known)
                {
                    // Only statements that match one of the patterns as a whole are run; any other
                    // text, even valid T-SQL or a batch of several statements, gets error 102,
                    // unlike SQL Server.
                    Match m = Regex.Match(sql ?? "", statement.Pattern, RegexOptions.IgnoreCase | RegexOptions.Singleline);
                    if (m.Success)
                    {
                        // Every statement runs under one lock on the catalog, so statements of
                        // different sessions never run at the same time, as they can on SQL
                        // Server.
                        lock (s.Server.Databases)
                            statement.Run(s, m, p);
                        return;
                    }
                }
                throw new Failure(102, "Incorrect syntax: statement not supported by the SQL Server stand-in: " + sql);
            }
            catch (Failure f)
            {
                foreach (var error in f.Errors)
                    s.Error(error.Key, error.Value);
            }
        }

        static void Version(TdsSession s, Match m, Dictionary<string, object> p)
        {
            s.Columns("n", "");
            s.Row("Microsoft SQL Server 2019 - " + StandInServer.Version + " (SQL Server stand-in for tests, not a real database engine)");
        }

        static void FileList(TdsSession s, Match m, Dictionary<string, object> p)
        {
            Database backup;
            try
            {
                backup = ReadBackup(Param(p, m.Groups[1].Value));
            }
            catch (Failure f)
            {
                throw f.Then(3013, "RESTORE FILELIST is terminating abnormally.");
            }
            // Only five columns are returned, while SQL Server's RESTORE FILELISTONLY also returns
            // Size, MaxSize, CreateLSN and many more; the FileGroupName of a log file is null, as
            // on SQL Server.
            s.Columns("nnnni", "LogicalName", "PhysicalName", "Type", "FileGroupName", "FileId");
            for (int i = 0; i < backup.Files.Count; i++)
            {
                DbFile f = backup.Files[i];
                s.Row(f.Logical, f.Path, f.IsLog ? "L" : "D", f.IsLog ? null : "PRIMARY", i + 1);
            }
        }

        static void CreateDatabase(TdsSession s, Match m, Dictionary<string, object> p)
        {
            if (s.Server.Databases.ContainsKey(Param(p, m.Groups[1].Value)))
                return;
            string name = m.Groups[2].Value.Replace("]]", "]");
            var db = new Database { Name = name };
            db.Files.Add(new DbFile { Logical = m.Groups[3].Value.Replace("]]", "]"), Path = m.Groups[4].Value.Replace("''", "'") });
            db.Files.Add(new DbFile { Logical = m.Groups[5].Value.Replace("]]", "]"), Path = m.Groups[6].Value.Replace("''", "'"), IsLog = true });
            try
            {
                foreach (DbFile f in db.Files)
                {
                    CheckFolder(f.Path);
                    if (File.Exists(LocalPath(f.Path)))
                        throw new Failure(5170, "Cannot create file '" + f.Path + "' because it already exists. Change the file path or the file name, and retry the operation.");
                }
            }
            catch (Failure f)
            {
                throw f.Then(1802, "CREATE DATABASE failed. Some file names listed could not be created. Check related errors.");
            }
            // Each file is a one-line text file, not a data or log file of a set size as SQL
            // Server creates.
            foreach (DbFile f in db.Files)
                File.WriteAllText(LocalPath(f.Path), "SQL Server stand-in file " + f.Logical + " of database " + name + "\n");
            s.Server.Databases[name] = db;
        }

        static void CountTables(TdsSession s, Match m, Dictionary<string, object> p)
        {
            string catalog = Param(p, m.Groups[1].Value);
            Database db;
            s.Server.Databases.TryGetValue(s.Database, out db);
            s.Columns("i", "");
            s.Row(db != null && db.Name.Equals(catalog, StringComparison.OrdinalIgnoreCase) ? db.Tables.Count : 0);
        }

        static void MasterFiles(TdsSession s, Match m, Dictionary<string, object> p)
        {
            Database db;
            s.Server.Databases.TryGetValue(Param(p, m.Groups[1].Value), out db);
            s.Columns("nni", "name", "physical_name", "type");
            if (db != null)
            {
                foreach (DbFile f in db.Files)
                    s.Row(f.Logical, f.Path, f.IsLog ? 1 : 0);
            }
        }

        static void RestoreDatabase(TdsSession s, Match m, Dictionary<string, object> p)
        {
            try
            {
                string name = Param(p, m.Groups[1].Value);
                string disk = Param(p, m.Groups[2].Value);
                var moves = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase);
                foreach (string option in m.Groups[3].Value.Split(','))
                {
                    string o = option.Trim();
                    Match move = Regex.Match(o, @"^move\s+@(\w+)\s+to\s+@(\w+)$", RegexOptions.IgnoreCase);
                    // Only MOVE, REPLACE, RECOVERY and NORECOVERY are understood; SQL Server
                    // accepts many more options, such as STATS or FILE.
                    if (move.Success)
                        moves[Param(p, move.Groups[1].Value)] = Param(p, move.Groups[2].Value);
                    else if (o.Length > 0 && !Regex.IsMatch(o, "^(replace|recovery|norecovery)$", RegexOptions.IgnoreCase))
                        throw new Failure(102, "Incorrect syntax near '" + o + "'. The SQL Server stand-in does not support this RESTORE option.");
                }
                Database backup = ReadBackup(disk);
                foreach (string logical in moves.Keys)
                {
                    if (!backup.Files.Exists(f => f.Logical.Equals(logical, StringComparison.OrdinalIgnoreCase)))
                        throw new Failure(3234, "Logical file '" + logical + "' is not part of database '" + name + "'. Use RESTORE FILELISTONLY to list the logical file names.");
                }
                lock (s.Server.Sessions)
                {
                    // A client that has just closed its connection may still have its session
                    // here while its thread reads the last packets: such sessions get a second
                    // to end.
                    DateTime until = DateTime.UtcNow.AddSeconds(1);
                    while (s.Server.Sessions.Exists(other => other != s && name.Equals(other.Database, StringComparison.OrdinalIgnoreCase)))
                    {
                        TimeSpan left = until - DateTime.UtcNow;
                        if (left <= TimeSpan.Zero)
                            throw new Failure(3101, "Exclusive access could not be obtained because the database is in use.");
                        System.Threading.Monitor.Wait(s.Server.Sessions, left);
                    }
                }
                Database existing;
                s.Server.Databases.TryGetValue(name, out existing);
                // An existing database is overwritten whether or not REPLACE was given, and
                // NORECOVERY changes nothing: the database is usable at once, whereas SQL Server
                // leaves it restoring and refuses some overwrites without REPLACE.
                var db = new Database { Name = existing != null ? existing.Name : name, Tables = new List<string>(backup.Tables) };
                foreach (DbFile f in backup.Files)
                {
                    string target;
                    if (!moves.TryGetValue(f.Logical, out target))
                        target = f.Path;
                    CheckFolder(target);
                    db.Files.Add(new DbFile { Logical = f.Logical, IsLog = f.IsLog, Path = target });
                }
                // Target files are written even when they already exist or belong to another
                // database.
                foreach (DbFile f in db.Files)
                    File.WriteAllText(LocalPath(f.Path), "SQL Server stand-in file " + f.Logical + " of database " + db.Name + ", restored from " + disk + "\n");
                s.Server.Databases[db.Name] = db;
            }
            catch (Failure f)
            {
                throw f.Then(3013, "RESTORE DATABASE is terminating abnormally.");
            }
        }

        static string Param(Dictionary<string, object> p, string name)
        {
            object value;
            if (!p.TryGetValue("@" + name, out value))
                throw new Failure(137, "Must declare the scalar variable \"@" + name + "\".");
            return Convert.ToString(value);
        }

        static void CheckFolder(string path)
        {
            if (!Directory.Exists(Path.GetDirectoryName(LocalPath(path))))
                throw new Failure(5133, "Directory lookup for the file \"" + path + "\" failed with the operating system error 3(The system cannot find the path specified.).");
        }

        // Backup format, one entry a line: DATABASE <name>, FILE <logical> <D|L> <path>, TABLE <name>.
        static Database ReadBackup(string path)
        {
            string local = LocalPath(path);
            if (!File.Exists(local))
                throw new Failure(3201, "Cannot open backup device '" + path + "'. Operating system error 2(The system cannot find the file specified.).");
            var backup = new Database();
            foreach (string line in File.ReadAllLines(local))
            {
                string[] parts = line.Trim().Split(new[] { ' ' }, 4, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length == 2 && parts[0].Equals("DATABASE", StringComparison.OrdinalIgnoreCase))
                    backup.Name = parts[1];
                else if (parts.Length == 2 && parts[0].Equals("TABLE", StringComparison.OrdinalIgnoreCase))
                    backup.Tables.Add(parts[1]);
                else if (parts.Length == 4 && parts[0].Equals("FILE", StringComparison.OrdinalIgnoreCase))
                    backup.Files.Add(new DbFile { Logical = parts[1], IsLog = parts[2].Equals("L", StringComparison.OrdinalIgnoreCase), Path = parts[3] });
            }
            if (backup.Files.Count == 0)
                throw new Failure(3241, "The media family on device '" + path + "' is incorrectly formed. SQL Server cannot process this media family.");
            return backup;
        }

        // Backslashes become '/', and each component takes the case of an existing entry.
        internal static string LocalPath(string path)
        {
            string result = path.StartsWith("/") || path.StartsWith("\\") ? "/" : "";
            foreach (string part in path.Replace('\\', '/').Split('/'))
            {
                if (part.Length == 0)
                    continue;
                string folder = result.Length == 0 ? "." : result;
                string name = part;
                if (Directory.Exists(folder) && !File.Exists(Path.Combine(folder, part)) && !Directory.Exists(Path.Combine(folder, part)))
                {
                    foreach (string entry in Directory.GetFileSystemEntries(folder))
                    {
                        if (Path.GetFileName(entry).Equals(part, StringComparison.OrdinalIgnoreCase))
                            name = Path.GetFileName(entry);
                    }
                }
                result = Path.Combine(result, name);
            }
            return result;
        }
    }

    internal sealed class Failure : Exception
    {
        public readonly List<KeyValuePair<int, string>> Errors = new List<KeyValuePair<int, string>>();

        public Failure(int number, string message) : base(message)
        {
            Errors.Add(new KeyValuePair<int, string>(number, message));
        }

        public Failure Then(int number, string message)
        {
            Errors.Add(new KeyValuePair<int, string>(number, message));
            return this;
        }
    }
}
