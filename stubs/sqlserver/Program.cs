// Stand-in for SQL Server, for this machine only: the site reaches it through the connString of
// web.config over TDS on 127.0.0.1, as it would reach SQL Server, and every statement, with its
// parameters bound by name, is handed on to SQLite, which does the real work.
// Usage: sqlserver <port> <database file> <schema.sql> [more.sql ...]
// The schema runs when the database file is new; the further files run at every start.
namespace cms.stubs
{
	using System;
	using System.IO;
	using System.Net;
	using System.Net.Sockets;
	using System.Text;
	using System.Text.RegularExpressions;
	using System.Threading.Tasks;
	using Microsoft.Data.Sqlite;

	public static class Program
	{
		static SqliteConnection Db;
		static readonly byte[] Collation = { 0x09, 0x04, 0xd0, 0x00, 0x34 };

		public static void Main(string[] args)
		{
			bool isNew = !File.Exists(args[1]);
			Db = new SqliteConnection("Data Source=" + args[1]);
			Db.Open();
			for (int i = isNew ? 2 : 3; i < args.Length; i++)
			{
				string sql = File.ReadAllText(args[i]);
				if (i == 2)
				{
					// the schema's T-SQL identity column becomes SQLite's generated row id
					sql = Regex.Replace(sql, @"\bint\s+IDENTITY\s*\(\s*\d+\s*,\s*\d+\s*\)", "INTEGER", RegexOptions.IgnoreCase);
				}
				using (SqliteCommand cmd = new SqliteCommand(sql, Db))
					cmd.ExecuteNonQuery();
			}
			TcpListener listener = new TcpListener(IPAddress.Loopback, int.Parse(args[0]));
			listener.Start();
			Console.WriteLine("sqlserver stand-in listening on 127.0.0.1:" + args[0]);
			while (true)
			{
				TcpClient client = listener.AcceptTcpClient();
				Task.Run(() => Serve(client));
			}
		}

		static void Serve(TcpClient client)
		{
			using (client)
			using (NetworkStream stream = client.GetStream())
			{
				try
				{
					int type;
					byte[] msg;
					while ((msg = ReadMessage(stream, out type)) != null)
					{
						if (type == 0x12)
							Send(stream, 0x04, new byte[] { 0, 0, 0x1a, 0, 6, 1, 0, 0x20, 0, 1, 2, 0, 0x21, 0, 1, 3, 0, 0x22, 0, 0, 4, 0, 0x22, 0, 1, 0xff, 0x0c, 0, 0x07, 0xd0, 0, 0, 2, 0, 0 });
						else if (type == 0x10)
							Send(stream, 0x04, LoginReply());
						else if (type == 0x01 || type == 0x03)
							Send(stream, 0x04, Execute(msg, type == 0x03));
					}
				}
				catch (IOException)
				{
				}
			}
		}

		static byte[] ReadMessage(Stream stream, out int type)
		{
			MemoryStream msg = new MemoryStream();
			byte[] header = new byte[8];
			type = 0;
			while (true)
			{
				if (!ReadFull(stream, header, 8))
					return null;
				type = header[0];
				byte[] body = new byte[(header[2] << 8 | header[3]) - 8];
				if (!ReadFull(stream, body, body.Length))
					return null;
				msg.Write(body, 0, body.Length);
				if ((header[1] & 0x01) != 0)
					return msg.ToArray();
			}
		}

		static bool ReadFull(Stream stream, byte[] buffer, int count)
		{
			int read = 0, n;
			while (read < count)
			{
				if ((n = stream.Read(buffer, read, count - read)) == 0)
					return false;
				read += n;
			}
			return true;
		}

		static void Send(Stream stream, byte type, byte[] data)
		{
			const int size = 4096 - 8;
			int offset = 0;
			do
			{
				int len = Math.Min(size, data.Length - offset);
				bool last = offset + len == data.Length;
				stream.Write(new byte[] { type, (byte)(last ? 1 : 0), (byte)((len + 8) >> 8), (byte)(len + 8), 0, 0, 1, 0 }, 0, 8);
				stream.Write(data, offset, len);
				offset += len;
			} while (offset < data.Length);
		}

		/// <summary>
		/// Any login is accepted and answered with the same fixed reply, whatever user name and
		/// password it carries, unlike SQL Server, which checks the credentials and refuses a bad
		/// login.
		/// </summary>
		static byte[] LoginReply()
		{
			MemoryStream reply = new MemoryStream();
			BinaryWriter w = new BinaryWriter(reply);
			w.Write(new byte[] { 0xe3, 0x08, 0x00, 0x07, 0x05 });
			w.Write(Collation);
			w.Write((byte)0);
			byte[] name = Encoding.Unicode.GetBytes("stand-in");
			w.Write((byte)0xad);
			w.Write((ushort)(1 + 4 + 1 + name.Length + 4));
			w.Write(new byte[] { 0x01, 0x74, 0x00, 0x00, 0x04, (byte)(name.Length / 2) });
			w.Write(name);
			w.Write(new byte[] { 10, 0, 0, 0 });
			Done(w, 0, 0, 0);
			return reply.ToArray();
		}

		static void Done(BinaryWriter w, ushort status, ushort command, long count)
		{
			w.Write((byte)0xfd);
			w.Write(status);
			w.Write(command);
			w.Write(count);
		}

		static byte[] Execute(byte[] msg, bool rpc)
		{
			BinaryReader r = new BinaryReader(new MemoryStream(msg));
			r.ReadBytes(r.ReadInt32() - 4);
			string sql;
			SqliteCommand cmd = new SqliteCommand();
			if (rpc)
			{
				r.ReadBytes(4 + 2);
				sql = (string)ReadParameter(r, out _);
				ReadParameter(r, out _);
				while (r.BaseStream.Position < r.BaseStream.Length)
				{
					object value = ReadParameter(r, out string name);
					cmd.Parameters.AddWithValue(name, value ?? DBNull.Value);
				}
			}
			else
			{
				sql = Encoding.Unicode.GetString(r.ReadBytes(msg.Length - (int)r.BaseStream.Position));
			}
			cmd.CommandText = sql;
			MemoryStream reply = new MemoryStream();
			BinaryWriter w = new BinaryWriter(reply);
			// Every client shares the one SQLite connection, and their statements run one at a
			// time under this lock, whereas SQL Server gives each connection its own session and
			// runs them side by side.
			lock (Db)
			{
				cmd.Connection = Db;
				try
				{
					using (SqliteDataReader reader = cmd.ExecuteReader())
					{
						if (reader.FieldCount == 0)
						{
							Done(w, 0x10, 0xc3, reader.RecordsAffected);
						}
						else
						{
							WriteRows(w, reader);
						}
					}
				}
				catch (SqliteException e)
				{
					reply.SetLength(0);
					byte[] text = Encoding.Unicode.GetBytes(e.Message);
					w.Write((byte)0xaa);
					w.Write((ushort)(4 + 1 + 1 + 2 + text.Length + 1 + 1 + 4));
					// Every failure goes back as error 50000 with severity 16 and SQLite's own
					// message, whatever went wrong, while SQL Server reports each kind of error
					// with its own number and severity.
					w.Write(50000);
					w.Write((byte)1);
					w.Write((byte)16);
					w.Write((ushort)(text.Length / 2));
					w.Write(text);
					w.Write((byte)0);
					w.Write((byte)0);
					w.Write(0);
					Done(w, 0x02, 0, 0);
				}
			}
			return reply.ToArray();
		}

		// Reads one RPC parameter: name, status, type info and value (NVARCHAR, CHAR/VARCHAR, INTN)
		static object ReadParameter(BinaryReader r, out string name)
		{
			name = Encoding.Unicode.GetString(r.ReadBytes(r.ReadByte() * 2));
			r.ReadByte();
			byte type = r.ReadByte();
			if (type == 0x26)
			{
				r.ReadByte();
				int len = r.ReadByte();
				if (len == 0)
					return null;
				return len == 8 ? r.ReadInt64() : len == 4 ? r.ReadInt32() : len == 2 ? r.ReadInt16() : (long)r.ReadByte();
			}
			ushort max = r.ReadUInt16();
			r.ReadBytes(5);
			Encoding encoding = type == 0xe7 ? Encoding.Unicode : Encoding.Latin1;
			if (max != 0xffff)
			{
				ushort len = r.ReadUInt16();
				return len == 0xffff ? null : encoding.GetString(r.ReadBytes(len));
			}
			if (r.ReadUInt64() == ulong.MaxValue)
				return null;
			MemoryStream value = new MemoryStream();
			int chunk;
			while ((chunk = r.ReadInt32()) != 0)
				value.Write(r.ReadBytes(chunk), 0, chunk);
			return encoding.GetString(value.ToArray());
		}

		// Integers go out as INTN(8), everything else as NVARCHAR(MAX)
		static void WriteRows(BinaryWriter w, SqliteDataReader reader)
		{
			bool[] isInt = new bool[reader.FieldCount];
			w.Write((byte)0x81);
			w.Write((ushort)reader.FieldCount);
			for (int i = 0; i < reader.FieldCount; i++)
			{
				isInt[i] = reader.GetDataTypeName(i).ToUpperInvariant().Contains("INT");
				w.Write(0);
				w.Write((ushort)0x09);
				if (isInt[i])
				{
					w.Write(new byte[] { 0x26, 0x08 });
				}
				else
				{
					w.Write(new byte[] { 0xe7, 0xff, 0xff });
					w.Write(Collation);
				}
				w.Write((byte)reader.GetName(i).Length);
				w.Write(Encoding.Unicode.GetBytes(reader.GetName(i)));
			}
			long count = 0;
			while (reader.Read())
			{
				count++;
				w.Write((byte)0xd1);
				for (int i = 0; i < reader.FieldCount; i++)
				{
					bool isNull = reader.IsDBNull(i);
					if (isInt[i])
					{
						w.Write((byte)(isNull ? 0 : 8));
						if (!isNull)
							w.Write(reader.GetInt64(i));
					}
					else if (isNull)
					{
						w.Write(ulong.MaxValue);
					}
					else
					{
						byte[] text = Encoding.Unicode.GetBytes(reader.GetString(i));
						w.Write((long)text.Length);
						if (text.Length > 0)
						{
							w.Write(text.Length);
							w.Write(text);
						}
						w.Write(0);
					}
				}
			}
			Done(w, 0x10, 0xc1, count);
		}
	}
}
