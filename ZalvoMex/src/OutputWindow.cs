using System.IO;

public class OutputWindow
{
	private uint windowSize;

	private Stream stream;

	private uint streamPos;

	public uint TotalPosition;

	private uint pos;

	private byte[] buffer;

	public void CopyMatch(uint distance, uint length)
	{
		// Distance 0 is the byte just before pos. If the subtraction underflows, adding windowSize
		// wraps it back into the buffer. For example, windowSize 8, pos 2, distance 4 gives 2-4-1,
		// which wraps to a huge uint; adding 8 brings it to 5.
		uint num = this.pos - distance - 1U;
		if (num >= this.windowSize)
		{
			num += this.windowSize;
		}
		while (length > 0U)
		{
			// The source index wraps to 0 separately from pos, so a match may span the end of the
			// circular buffer.
			if (num >= this.windowSize)
			{
				num = 0U;
			}
			// Bytes are copied one at a time so that a distance shorter than length repeats bytes
			// written earlier in this same call.
			this.buffer[(int)this.pos++] = this.buffer[(int)num++];
			if (this.pos >= this.windowSize)
			{
				this.Flush();
			}
			length -= 1U;
		}
	}

	public void Flush()
	{
		// Only bytes since the last flush are written. When pos reached windowSize it restarts at
		// 0, making the buffer circular.
		uint num = this.pos - this.streamPos;
		if (num == 0U)
		{
			return;
		}
		this.stream.Write(this.buffer, (int)this.streamPos, (int)num);
		if (this.pos >= this.windowSize)
		{
			this.pos = 0U;
		}
		this.streamPos = this.pos;
	}

	public void PutByte(byte value)
	{
		this.buffer[(int)this.pos++] = value;
		if (this.pos >= this.windowSize)
		{
			this.Flush();
		}
	}

	public void ReleaseStream()
	{
		this.Flush();
		this.stream = null;
	}

	public void SetStream(Stream stream, bool solid)
	{
		this.ReleaseStream();
		this.stream = stream;
		// A solid stream keeps the window contents and positions, so matches can refer to data
		// from the previous stream.
		if (!solid)
		{
			this.streamPos = 0U;
			this.pos = 0U;
			this.TotalPosition = 0U;
		}
	}

	public byte GetByte(uint distance)
	{
		uint num = this.pos - distance - 1U;
		if (num >= this.windowSize)
		{
			num += this.windowSize;
		}
		return this.buffer[(int)num];
	}

	public void InitWindow(uint windowSize)
	{
		// The buffer is reallocated only when the size changes. Otherwise old contents stay but
		// positions are reset.
		if (this.windowSize != windowSize)
		{
			this.buffer = new byte[(int)windowSize];
		}
		this.windowSize = windowSize;
		this.pos = 0U;
		this.streamPos = 0U;
	}
}
