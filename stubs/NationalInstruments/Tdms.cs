// Stand-in for National Instruments Measurement Studio (Tdms): a file format of its own (group, channel and data records) that streams every appended sample and reads it back in order.
using System;
using System.Collections.Generic;
using System.IO;

namespace NationalInstruments.Tdms
{
    public enum TdmsFileFormat { Version20, PreviousRelease }
    public enum TdmsFileAccess { Read, ReadWrite }
    public enum TdmsDataType { Double }

    public class TdmsFileOptions
    {
        internal readonly bool Create;
        internal readonly TdmsFileAccess Access;
        public TdmsFileOptions() { Create = true; Access = TdmsFileAccess.ReadWrite; }
        /// <summary>
        /// The format argument is ignored and Create stays false, so the file is the stub's own
        /// record stream whatever format is asked for. In Measurement Studio, the format selects
        /// the TDMS version that is written.
        /// </summary>
        public TdmsFileOptions(TdmsFileFormat format, TdmsFileAccess access) { Access = access; }
    }

    // Records: 'G' name | 'C' group name type | 'D' group channel count doubles.
    public class TdmsFile : IDisposable
    {
        const string Magic = "NI-TDMS-STANDIN-1";
        readonly TdmsChannelGroupCollection groups;
        BinaryWriter writer;

        public TdmsFile(string path, TdmsFileOptions options)
        {
            groups = new TdmsChannelGroupCollection { Added = g => { g.File = this; g.Index = groups.Count - 1; WriteGroup(g); } };
            bool load = !options.Create && (options.Access == TdmsFileAccess.Read || File.Exists(path));
            if (load) Load(path);
            if (options.Access == TdmsFileAccess.Read) return;
            writer = new BinaryWriter(new FileStream(path, load ? FileMode.Append : FileMode.Create, FileAccess.Write, FileShare.Read, 1 << 16));
            if (!load) writer.Write(Magic);
        }

        void Load(string path)
        {
            using (var r = new BinaryReader(new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite, 1 << 16)))
            {
                if (r.ReadString() != Magic) throw new IOException("Not a TDMS file: " + path);
                while (r.BaseStream.Position < r.BaseStream.Length)
                {
                    char tag = r.ReadChar();
                    if (tag == 'G') groups.Add(new TdmsChannelGroup(r.ReadString()));
                    else if (tag == 'C') groups[r.ReadInt32()].GetChannels().Add(new TdmsChannel(r.ReadString(), (TdmsDataType)r.ReadInt32()));
                    else
                    {
                        TdmsChannel c = groups[r.ReadInt32()].GetChannels()[r.ReadInt32()];
                        byte[] b = r.ReadBytes(r.ReadInt32() * 8);
                        var d = new double[b.Length / 8];
                        Buffer.BlockCopy(b, 0, d, 0, d.Length * 8);
                        c.Chunks.Add(d);
                    }
                }
            }
        }

        internal void WriteGroup(TdmsChannelGroup g)
        {
            if (writer == null) return;
            writer.Write('G');
            writer.Write(g.Name);
            g.GetChannels().Items.ForEach(WriteChannel);
        }

        internal void WriteChannel(TdmsChannel c)
        {
            if (writer == null) return;
            writer.Write('C');
            writer.Write(c.Group.Index);
            writer.Write(c.Name);
            writer.Write((int)c.DataType);
        }

        internal void WriteData(TdmsChannel c, double[] data)
        {
            if (writer == null) throw new InvalidOperationException("The TDMS file is not open for writing.");
            var b = new byte[data.Length * 8];
            Buffer.BlockCopy(data, 0, b, 0, b.Length);
            writer.Write('D');
            writer.Write(c.Group.Index);
            writer.Write(c.Index);
            writer.Write(data.Length);
            writer.Write(b);
            writer.Flush();
        }

        public TdmsChannelGroupCollection GetChannelGroups() => groups;
        public void Close() { writer?.Close(); writer = null; }
        public void Dispose() => Close();
    }

    public class TdmsCollection<T>
    {
        internal readonly List<T> Items = new List<T>();
        internal Action<T> Added;
        public T this[int index] => Items[index];
        public int Count => Items.Count;
        public void Add(T item) { Items.Add(item); Added(item); }
    }

    public class TdmsChannelGroupCollection : TdmsCollection<TdmsChannelGroup> { }
    public class TdmsChannelCollection : TdmsCollection<TdmsChannel> { }

    public class TdmsChannelGroup : IDisposable
    {
        readonly TdmsChannelCollection channels;
        internal readonly string Name;
        internal TdmsFile File;
        internal int Index;
        public TdmsChannelGroup(string name)
        {
            Name = name;
            channels = new TdmsChannelCollection { Added = c => { c.Group = this; c.Index = channels.Count - 1; File?.WriteChannel(c); } };
        }
        public TdmsChannelCollection GetChannels() => channels;

        public AnalogWaveform<T> GetAnalogWaveform<T>(TdmsChannel channel)
        {
            var all = new List<double>();
            foreach (double[] c in channel.Chunks) all.AddRange(c);
            return new AnalogWaveform<T>((T[])(object)all.ToArray());
        }

        public void Dispose() { }
    }

    public class TdmsChannel : IDisposable
    {
        internal readonly string Name;
        internal readonly TdmsDataType DataType;
        internal readonly List<double[]> Chunks = new List<double[]>();
        internal TdmsChannelGroup Group;
        internal int Index;
        public TdmsChannel(string name, TdmsDataType dataType) { Name = name; DataType = dataType; }

        public void AppendData(double[] data)
        {
            if (Group?.File == null) throw new InvalidOperationException("The channel is not in a file.");
            Group.File.WriteData(this, data);
        }

        public void Dispose() { }
    }
}
