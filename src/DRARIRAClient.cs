using System;
using System.Collections.Generic;
using System.IO;
using System.Net.Sockets;
using System.Text;

namespace VelreVel
{
    /// <summary>
    /// One entry of a directory listing.
    /// </summary>
    public class DRARIRAClientItem
    {
        public enum ItemType { Directory, File }

        public string name;
        public ItemType type;
        public long size;
        public string date;
        public string rights;
        public string owner;
        public string group;
    }

    /// <summary>
    /// A directory listing with the directories and the files apart.
    /// </summary>
    public class DRARIRAClientItems
    {
        public List<DRARIRAClientItem> Directories = new List<DRARIRAClientItem>();
        public List<DRARIRAClientItem> Files = new List<DRARIRAClientItem>();
    }

    /// <summary>
    /// FTP client: passive mode, binary type. While Settings.VerboseFTP is set, every command and
    /// reply is appended to Settings.FTPCommands.
    /// </summary>
    public class DRARIRAClient
    {
        public string name;
        public string server;
        public int port;
        public string user;
        public string pass;

        /// <summary>
        /// The whole size of the file opened by OpenUpload or OpenDownload.
        /// </summary>
        public long FileSize;

        TcpClient control;
        StreamReader reader;
        NetworkStream data;
        FileStream file;
        long done;

        public DRARIRAClient(string name, string server, int port, string user, string pass)
        {
            this.name = name;
            this.server = server;
            this.port = port;
            this.user = user;
            this.pass = pass;
        }

        public override string ToString()
        {
            return name;
        }

        /// <summary>
        /// Connects and logs in; false when the server can't be reached or refuses the login.
        /// </summary>
        public bool Connect()
        {
            try
            {
                control = new TcpClient();
                control.ReceiveTimeout = 30000;
                control.Connect(server, port);
                reader = new StreamReader(control.GetStream(), Encoding.ASCII);
                if (ReadReply()[0] != '2') throw new IOException("Not ready");
                string reply = Command("USER " + user);
                if (reply[0] == '3') reply = Command("PASS " + pass);
                if (reply[0] != '2') throw new IOException(reply);
                Command("TYPE I");
                return true;
            }
            catch (Exception)
            {
                Disconnect();
                return false;
            }
        }

        public void Disconnect()
        {
            if (control == null) return;
            try
            {
                if (control.Connected) Command("QUIT");
            }
            catch (Exception) { }
            control.Close();
            control = null;
        }

        public void ChangeDir(string path)
        {
            Command("CWD " + path);
        }

        /// <summary>
        /// Lists the current directory. A link is listed as a file under its own name.
        /// </summary>
        public DRARIRAClientItems List()
        {
            DRARIRAClientItems items = new DRARIRAClientItems();
            OpenData("LIST");
            StreamReader listReader = new StreamReader(data, Encoding.UTF8);
            string line;
            while ((line = listReader.ReadLine()) != null)
            {
                Log(line);
                string[] parts = line.Split(new char[] { ' ' }, 9, StringSplitOptions.RemoveEmptyEntries);
                if (parts.Length < 9) continue;
                DRARIRAClientItem item = new DRARIRAClientItem();
                item.rights = parts[0];
                item.owner = parts[2];
                item.group = parts[3];
                long.TryParse(parts[4], out item.size);
                item.date = parts[5] + " " + parts[6] + " " + parts[7];
                item.name = parts[8];
                if (item.rights[0] == 'l' && item.name.Contains(" -> "))
                {
                    item.name = item.name.Substring(0, item.name.IndexOf(" -> "));
                }
                if (item.name == "." || item.name == "..") continue;
                item.type = item.rights[0] == 'd' ? DRARIRAClientItem.ItemType.Directory : DRARIRAClientItem.ItemType.File;
                (item.type == DRARIRAClientItem.ItemType.Directory ? items.Directories : items.Files).Add(item);
            }
            CloseData();
            return items;
        }

        public void OpenUpload(string localSource, string remoteDest)
        {
            file = File.OpenRead(localSource);
            FileSize = file.Length;
            done = 0;
            OpenData("STOR " + remoteDest);
        }

        /// <summary>
        /// Sends one chunk and returns its size, 0 at the end. The chunk that reaches the end also
        /// finishes the transfer.
        /// </summary>
        public long DoUpload()
        {
            if (file == null) return 0;
            byte[] buffer = new byte[65536];
            int count = file.Read(buffer, 0, buffer.Length);
            data.Write(buffer, 0, count);
            done += count;
            if (done >= FileSize) CloseData();
            return count;
        }

        public void OpenDownload(string remoteSource, string localDest)
        {
            string reply = Command("SIZE " + remoteSource);
            FileSize = reply.StartsWith("213") ? long.Parse(reply.Substring(4).Trim()) : 0;
            done = 0;
            OpenData("RETR " + remoteSource);
            file = File.Create(localDest);
            if (FileSize == 0) CloseData();
        }

        /// <summary>
        /// Receives one chunk and returns its size, 0 at the end. The chunk that reaches the end
        /// also finishes the transfer.
        /// </summary>
        public long DoDownload()
        {
            if (file == null) return 0;
            byte[] buffer = new byte[65536];
            int count = data.Read(buffer, 0, buffer.Length);
            file.Write(buffer, 0, count);
            done += count;
            if (count == 0 || done >= FileSize) CloseData();
            return count;
        }

        public void RemoveFile(string name)
        {
            Command("DELE " + name);
        }

        public void RemoveDir(string name)
        {
            Command("RMD " + name);
        }

        public void MakeDir(string name)
        {
            Command("MKD " + name);
        }

        /// <summary>
        /// Enters passive mode, connects the data connection and sends the command on the control
        /// connection.
        /// </summary>
        void OpenData(string command)
        {
            string reply = Command("PASV");
            string[] numbers = reply.Substring(reply.IndexOf('(') + 1).Split(')')[0].Split(',');
            TcpClient dataClient = new TcpClient();
            dataClient.ReceiveTimeout = 30000;
            dataClient.Connect(string.Join(".", numbers, 0, 4), int.Parse(numbers[4]) * 256 + int.Parse(numbers[5]));
            data = dataClient.GetStream();
            reply = Command(command);
            if (reply[0] != '1')
            {
                data.Close();
                data = null;
                throw new IOException(reply);
            }
        }

        /// <summary>
        /// Closes the data connection and the local file, then reads the final reply.
        /// </summary>
        void CloseData()
        {
            data.Close();
            data = null;
            if (file != null) file.Close();
            file = null;
            ReadReply();
        }

        string Command(string command)
        {
            Log(command);
            byte[] bytes = Encoding.ASCII.GetBytes(command + "\r\n");
            control.GetStream().Write(bytes, 0, bytes.Length);
            return ReadReply();
        }

        /// <summary>
        /// Reads one reply, following a multi-line reply ("123-...") to its last line ("123 ...").
        /// </summary>
        string ReadReply()
        {
            string line = reader.ReadLine();
            if (line == null) throw new IOException("Connection closed");
            Log(line);
            if (line.Length > 3 && line[3] == '-')
            {
                string last;
                do
                {
                    last = reader.ReadLine();
                    if (last == null) throw new IOException("Connection closed");
                    Log(last);
                }
                while (!(last.Length > 3 && last.StartsWith(line.Substring(0, 3)) && last[3] == ' '));
            }
            return line;
        }

        void Log(string text)
        {
            if (!Settings.VerboseFTP) return;
            lock (typeof(Settings))
            {
                Settings.FTPCommands += "[" + name + "] " + text + "\r\n";
            }
        }
    }
}
