// Stand-in for the CLZF compression plug-in: LZF compression written from the format. A compressed
// stream is a series of chunks, each starting with a control byte c:
//   c < 32: a literal run; the next c + 1 bytes are copied as they are;
//   c >= 32: a back-reference; length L = c >> 5 (if L is 7, the next byte is added to it), then
//     one more byte b; L + 2 bytes are copied from ((c & 31) << 8) + b + 1 bytes back in the output.
using System;
using System.Collections.Generic;

public static class CLZF
{
    private const int HashLog = 14;
    private const int MaxLiteral = 32;
    private const int MaxOffset = 1 << 13;
    private const int MaxMatch = 7 + 255 + 2;

    public static byte[] Compress(byte[] inputBytes)
    {
        List<byte> output = new List<byte>(inputBytes.Length + inputBytes.Length / MaxLiteral + 1);
        int[] table = new int[1 << HashLog];
        for (int i = 0; i < table.Length; i++)
        {
            table[i] = -1;
        }

        int ip = 0;
        int literalStart = 0;
        while (ip + 2 < inputBytes.Length)
        {
            uint key = (uint)(inputBytes[ip] << 16 | inputBytes[ip + 1] << 8 | inputBytes[ip + 2]);
            int hash = (int)((key * 2654435761u) >> (32 - HashLog));
            int reference = table[hash];
            table[hash] = ip;
            int offset = ip - reference - 1;
            if (reference >= 0 && offset < MaxOffset
                && inputBytes[reference] == inputBytes[ip]
                && inputBytes[reference + 1] == inputBytes[ip + 1]
                && inputBytes[reference + 2] == inputBytes[ip + 2])
            {
                int maxLength = Math.Min(MaxMatch, inputBytes.Length - ip);
                int length = 3;
                while (length < maxLength && inputBytes[reference + length] == inputBytes[ip + length])
                {
                    length++;
                }
                WriteLiterals(output, inputBytes, literalStart, ip);
                int code = length - 2;
                if (code < 7)
                {
                    output.Add((byte)((code << 5) | (offset >> 8)));
                }
                else
                {
                    output.Add((byte)((7 << 5) | (offset >> 8)));
                    output.Add((byte)(code - 7));
                }
                output.Add((byte)offset);
                ip += length;
                literalStart = ip;
            }
            else
            {
                ip++;
            }
        }
        WriteLiterals(output, inputBytes, literalStart, inputBytes.Length);
        return output.ToArray();
    }

    public static byte[] Decompress(byte[] inputBytes)
    {
        List<byte> output = new List<byte>(inputBytes.Length * 2);
        int ip = 0;
        while (ip < inputBytes.Length)
        {
            int control = inputBytes[ip++];
            if (control < MaxLiteral)
            {
                int count = control + 1;
                if (ip + count > inputBytes.Length)
                {
                    throw new ArgumentException("LZF data ends inside a literal run");
                }
                for (int i = 0; i < count; i++)
                {
                    output.Add(inputBytes[ip++]);
                }
            }
            else
            {
                int length = control >> 5;
                if (length == 7)
                {
                    length += Next(inputBytes, ref ip);
                }
                int from = output.Count - ((control & 31) << 8) - Next(inputBytes, ref ip) - 1;
                if (from < 0)
                {
                    throw new ArgumentException("LZF back-reference before the start of the data");
                }
                for (int i = 0; i < length + 2; i++)
                {
                    output.Add(output[from + i]);
                }
            }
        }
        return output.ToArray();
    }

    private static int Next(byte[] inputBytes, ref int ip)
    {
        if (ip >= inputBytes.Length)
        {
            throw new ArgumentException("LZF data ends inside a back-reference");
        }
        return inputBytes[ip++];
    }

    private static void WriteLiterals(List<byte> output, byte[] inputBytes, int start, int end)
    {
        while (start < end)
        {
            int count = Math.Min(MaxLiteral, end - start);
            output.Add((byte)(count - 1));
            for (int i = 0; i < count; i++)
            {
                output.Add(inputBytes[start + i]);
            }
            start += count;
        }
    }
}
