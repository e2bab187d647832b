// Stand-in for Easy Save 2 (ES2): saves values under tags in files, "path/file?tag=name".
// One file on disk per file part, holding all of its tags; saving a tag rewrites the file and keeps its other tags.
// Values are written field by field with reflection (public instance fields, arrays of any rank, lists);
// fields whose type derives from UnityEngine.Object (GameObject, Sprite...) are not saved and load as null.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Reflection;

public static class ES2
{
	const string TagMark = "?tag=";
	static Dictionary<Type, List<FieldInfo>> savedFields = new Dictionary<Type, List<FieldInfo>>();

	public static bool Exists(string path)
	{
		string file, tag;
		Split(path, out file, out tag);
		if (!File.Exists(file))
			return false;
		return tag == null || ReadTags(file, false).ContainsKey(tag);
	}

	public static void Delete(string path)
	{
		if (File.Exists(path))
			File.Delete(path);
	}

	public static void Save<T>(T value, string path)
	{
		string file, tag;
		Split(path, out file, out tag);
		Dictionary<string, byte[]> tags = File.Exists(file) ? ReadTags(file, true) : new Dictionary<string, byte[]>();
		MemoryStream data = new MemoryStream();
		BinaryWriter w = new BinaryWriter(data);
		Write(w, typeof(T), value);
		w.Flush();
		tags[tag] = data.ToArray();

		Directory.CreateDirectory(Path.GetDirectoryName(Path.GetFullPath(file)));
		using (BinaryWriter fw = new BinaryWriter(File.Create(file)))
		{
			foreach (KeyValuePair<string, byte[]> entry in tags)
			{
				fw.Write(entry.Key);
				fw.Write(entry.Value.Length);
				fw.Write(entry.Value);
			}
		}
	}

	public static T Load<T>(string path)
	{
		return (T)LoadValue(path, typeof(T));
	}

	public static T[] LoadArray<T>(string path)
	{
		return (T[])LoadValue(path, typeof(T[]));
	}

	public static T[,] Load2DArray<T>(string path)
	{
		return (T[,])LoadValue(path, typeof(T[,]));
	}

	public static List<T> LoadList<T>(string path)
	{
		return (List<T>)LoadValue(path, typeof(List<T>));
	}

	static object LoadValue(string path, Type type)
	{
		string file, tag;
		Split(path, out file, out tag);
		byte[] data = ReadTags(file, true)[tag];
		return Read(new BinaryReader(new MemoryStream(data)), type);
	}

	static void Split(string path, out string file, out string tag)
	{
		int i = path.IndexOf(TagMark, StringComparison.Ordinal);
		file = i < 0 ? path : path.Substring(0, i);
		tag = i < 0 ? null : path.Substring(i + TagMark.Length);
	}

	// The tags of a file with their saved bytes (or only the tag names, the bytes skipped).
	static Dictionary<string, byte[]> ReadTags(string file, bool withData)
	{
		Dictionary<string, byte[]> tags = new Dictionary<string, byte[]>();
		using (BinaryReader r = new BinaryReader(File.OpenRead(file)))
		{
			while (r.BaseStream.Position < r.BaseStream.Length)
			{
				string tag = r.ReadString();
				int length = r.ReadInt32();
				if (withData)
					tags[tag] = r.ReadBytes(length);
				else
				{
					tags[tag] = null;
					r.BaseStream.Seek(length, SeekOrigin.Current);
				}
			}
		}
		return tags;
	}

	// The fields of a saved class or struct: public instance fields, minus engine objects.
	static List<FieldInfo> SavedFields(Type type)
	{
		List<FieldInfo> fields;
		if (savedFields.TryGetValue(type, out fields))
			return fields;
		fields = savedFields[type] = new List<FieldInfo>();
		foreach (FieldInfo f in type.GetFields(BindingFlags.Public | BindingFlags.Instance))
		{
			if (!typeof(UnityEngine.Object).IsAssignableFrom(f.FieldType))
				fields.Add(f);
		}
		return fields;
	}

	static bool IsList(Type type)
	{
		return type.IsGenericType && type.GetGenericTypeDefinition() == typeof(List<>);
	}

	static void Write(BinaryWriter w, Type type, object value)
	{
		if (type == typeof(int)) w.Write((int)value);
		else if (type == typeof(float)) w.Write((float)value);
		else if (type == typeof(bool)) w.Write((bool)value);
		else if (type.IsEnum) w.Write(Convert.ToInt32(value));
		else
		{
			// Reference types carry a presence flag, so null loads back as null.
			if (!type.IsValueType)
			{
				w.Write(value != null);
				if (value == null)
					return;
			}
			if (type == typeof(string))
				w.Write((string)value);
			else if (type.IsArray)
			{
				Array array = (Array)value;
				for (int d = 0; d < array.Rank; d++)
					w.Write(array.GetLength(d));
				foreach (object item in array)
					Write(w, type.GetElementType(), item);
			}
			else if (IsList(type))
			{
				IList list = (IList)value;
				w.Write(list.Count);
				foreach (object item in list)
					Write(w, type.GetGenericArguments()[0], item);
			}
			else
			{
				foreach (FieldInfo f in SavedFields(type))
					Write(w, f.FieldType, f.GetValue(value));
			}
		}
	}

	static object Read(BinaryReader r, Type type)
	{
		if (type == typeof(int)) return r.ReadInt32();
		if (type == typeof(float)) return r.ReadSingle();
		if (type == typeof(bool)) return r.ReadBoolean();
		if (type.IsEnum) return Enum.ToObject(type, r.ReadInt32());
		if (!type.IsValueType && !r.ReadBoolean())
			return null;
		if (type == typeof(string))
			return r.ReadString();
		if (type.IsArray)
		{
			int[] lengths = new int[type.GetArrayRank()];
			for (int d = 0; d < lengths.Length; d++)
				lengths[d] = r.ReadInt32();
			Array array = Array.CreateInstance(type.GetElementType(), lengths);
			// Items were written in row-major order (the order foreach walks an array of any rank).
			int[] index = new int[lengths.Length];
			for (int n = 0; n < array.Length; n++)
			{
				int rest = n;
				for (int d = lengths.Length - 1; d >= 0; d--)
				{
					index[d] = rest % lengths[d];
					rest /= lengths[d];
				}
				array.SetValue(Read(r, type.GetElementType()), index);
			}
			return array;
		}
		if (IsList(type))
		{
			IList list = (IList)Activator.CreateInstance(type);
			int count = r.ReadInt32();
			for (int n = 0; n < count; n++)
				list.Add(Read(r, type.GetGenericArguments()[0]));
			return list;
		}
		// A boxed struct or a new instance (its own field initialisers run first), then every saved field.
		object value = Activator.CreateInstance(type);
		foreach (FieldInfo f in SavedFields(type))
			f.SetValue(value, Read(r, f.FieldType));
		return value;
	}
}
