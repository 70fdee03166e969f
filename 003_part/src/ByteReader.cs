using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// This class takes in a byte stream and makes it convenient for line-based, ASCII-encoded text parsing.
/// </summary>

public class ByteReader
{
	byte[] mBuffer;
	int mOffset = 0;

	public ByteReader (byte[] bytes) { mBuffer = bytes; }
	public ByteReader (TextAsset asset) { mBuffer = asset.bytes; }
	
	/// <summary>
	/// Whether there is still data left to be read.
	/// </summary>
	
	public bool canRead { get { return (mBuffer != null && mOffset < mBuffer.Length); } }
	
	/// <summary>
	/// Read a single line from the stream buffer.
	/// </summary>
	
	static string ReadLine (byte[] buffer, int start, int count)
	{
		 return System.Text.Encoding.UTF8.GetString(buffer, start, count);
	}
	
	/// <summary>
	/// Read an entire line from the buffer. Lines are assumed to be delimited by \n or \r.
	/// </summary>
	
	public string ReadLine ()
	{
		int max = mBuffer.Length;
		
		// Skip empty characters
		while (mOffset < max && mBuffer[mOffset] < 32) ++mOffset;
		
		// Find where the actual newline characters end
		int end = mOffset;
		
		if (end < max)
		{
			for (;;)
			{
				if (end < max)
				{
					int ch = (int)mBuffer[end++];
					if( ch == '\r' || ch == '\n' ) break;
				}
				else
				{
					// At end of buffer end is pushed one past max so the "- 1" below still keeps
					// the last character of a line with no trailing newline.
					++end;
					break;
				}
			}
			
			// The "- 1" drops the newline byte itself; bytes are decoded as UTF-8, not plain
			// ASCII.
			string line = ReadLine(mBuffer, mOffset, end - mOffset - 1);
			mOffset = end;
			return line;
		}
		
		mOffset = max;
		return null;
	}
	
	/// <summary>
	/// Read a line and split it into key/value pair using the specified delimiter.
	/// </summary>
	
	public Dictionary<string, string> ReadDictionary ()
	{
		Dictionary<string, string> dict = new Dictionary<string, string>();
		char[] separator = { '=' };
		
		while ( canRead )
		{
			string line = ReadLine();
			if (line == null) break;
			
			// Splitting at the first '=' only, so values may contain '='; lines without '=' or
			// with an empty side are ignored, and a repeated key keeps its last value.
			string[] split = line.Split(separator, 2, System.StringSplitOptions.RemoveEmptyEntries);

			if (split.Length == 2)
			{
				string key = split[0].Trim();
				string val = split[1].Trim();
				dict[key] = val;
			}			
		}
		return dict;
	}
}
