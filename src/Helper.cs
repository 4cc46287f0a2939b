/*
 * Helpers for fetching and decoding web responses by hand; they share no state. GetSSLPageData
 * wraps an already connected socket in TLS, sends a prepared request and gathers the reply by
 * polling. UnChunk strips chunked transfer encoding, using GetNextHex to read each hex size line,
 * and UnGzip inflates a gzip body into UTF-8 text. GetIP resolves a host to an IPv4 address and
 * DecToHex formats a number as lowercase hex.
 */
using System;
using System.Linq;
using System.Text;
using System.Net;
using System.Net.Security;
using System.Net.Sockets;
using System.Security.Cryptography.X509Certificates;
using System.IO;

static class Helper
{
    public static string GetIP(string Host)
    {
        IPHostEntry IPH = Dns.GetHostEntry(Host);

        foreach (IPAddress oIP in IPH.AddressList)
        {
            if (oIP.AddressFamily == AddressFamily.InterNetwork)
            { return oIP.ToString(); }
        }
        // A host that resolves only to IPv6 addresses gives an empty string.
        return "";

    }
    public static byte[] UnChunk(byte[] Data)
    {
        if (Data.Length < 11) { return Data; } // there is no the final chunk without it

        MemoryStream MS = new MemoryStream();
        try
        {

            int Number = 0;
            string x = Encoding.UTF8.GetString(Data, 0, 10).ChopOffAfter(Environment.NewLine);
            // Number receives the count of size characters before the CRLF, so the first chunk's
            // data starts at Number + 2.
            int Len = GetNextHex(Data, 0, ref Number);
            // A first chunk that runs past the buffer gives only the bytes received.
            MS.Write(Data, Number + 2, Math.Min(Len, Data.Length - Number - 2));

            // Skips the size line, its CRLF, the data and the trailing CRLF: for "5\r\nhello\r\n",
            // Number = 1 and Len = 5, so loc = 10, the start of the next size line.
            int loc = Len + Number + 4;
            int ChunkSize = -1;
            while (loc < Data.Length && ChunkSize != 0)
            {
                ChunkSize = GetNextHex(Data, loc, ref Number);
                if (ChunkSize > 0)
                {
                    int ChunkEnd = loc + Number + 2 + ChunkSize;
                    // The final chunk runs past the buffer, so only the bytes received are
                    // written, and decoding stops there.
                    if (ChunkEnd > Data.Length)
                    {
                        MS.Write(Data, loc + Number + 2, Data.Length - loc - Number - 2);
                        return MS.ToArray();
                    }
                    else { MS.Write(Data, loc + Number + 2, ChunkSize); }
                    loc += ChunkSize + Number + 4;
                }
            }
        }
        catch
        {
        }
        // An exception while parsing, such as a size line that is not hex, ends decoding and
        // returns what was written so far.
        return MS.ToArray();

    }
    /// <summary>
    /// Looks at no more than 10 bytes from StartAt and returns the chunk size read as hex, setting
    /// LengthHex to the length of the size text.
    /// </summary>
    private static int GetNextHex(byte[] Data, int StartAt, ref int LengthHex)
    {
        int RecordLen = Data.Length - StartAt;
        if (RecordLen > 10) { RecordLen = 10; }
        byte[] ChunkHex = new byte[RecordLen];
        Buffer.BlockCopy(Data, StartAt, ChunkHex, 0, ChunkHex.Length);
        // The terminating "0\r\n\r\n" gives 0 without updating LengthHex.
        if (ChunkHex.Length > 4 && ChunkHex[0] == '0' && ChunkHex[1] == 13 && ChunkHex[2] == 10 && ChunkHex[3] == 13 && ChunkHex[4] == 10) { return 0; }
        if (ChunkHex.Length < 5) { return 0; }
        for (int I = 0; I <= 9; I++)
        {
            if (I < ChunkHex.Length && ChunkHex[I] == 13 && ChunkHex[I + 1] == 10)
            {
                string SizeHex = Encoding.UTF8.GetString(ChunkHex, 0, I).Trim();
                LengthHex = I;
                // An empty size line gives 0, which ends UnChunk's loop.
                if (SizeHex.Length == 0) { return 0; }
                return Convert.ToInt32(SizeHex, 16);
            }
        }
        // With no CRLF in the window, the text up to a newline is parsed as the size. Non-hex text
        // gives 0.
        string LastHex = Encoding.UTF8.GetString(ChunkHex, 0, ChunkHex.Length).ChopOffAfter(Environment.NewLine);
        LengthHex = LastHex.Length;

        try
        {
            int Len = Convert.ToInt32(LastHex, 16);

            return Len;
        }
        catch
        {

        }
        return 0;
    }
    public static string UnGzip(byte[] Data)
    {
        MemoryStream MS = new MemoryStream(Data);
        // Reads 4096-byte blocks until Read returns 0, then decodes the whole result as UTF-8.
        System.IO.Compression.GZipStream gz = new System.IO.Compression.GZipStream(MS, System.IO.Compression.CompressionMode.Decompress, true);
        MemoryStream MSI = new MemoryStream();
        byte[] buff = new byte[4096];
        int ReadBytes = -1;

        ReadBytes = gz.Read(buff, 0, buff.Length);
        while (ReadBytes > 0)
        {
            MSI.Write(buff, 0, ReadBytes);
            ReadBytes = gz.Read(buff, 0, buff.Length);

        }
        gz.Close();
        return Encoding.UTF8.GetString(MSI.ToArray());
    }
    /// <summary>
    /// 255 gives "ff", but 10 gives "A", which becomes "0a", and 256 gives "0100". Only a two-digit
    /// result gets no "0" prefix.
    /// </summary>
    public static string DecToHex(int Number)
    {
        string x = Number.ToString("X");
        if (x.Length == 2) { return x.ToLower(); }
        return "0" + x.ToLower();
    }
    /// <summary>
    /// Accepts the server certificate only when there are no policy errors. Otherwise
    /// AuthenticateAsClient throws.
    /// </summary>
    private static bool OnCertificateValidation(Object sender, X509Certificate
          certificate, X509Chain chain, SslPolicyErrors sslPolicyErrors)
    {
        return sslPolicyErrors == SslPolicyErrors.None;
    }
    public static MemoryStream GetSSLPageData(Socket Soc, byte[] SendBuffer, string Host)
    {
        byte[] ResultBuffer = new byte[65535];
        MemoryStream MemResult = new MemoryStream();

        NetworkStream nS = new NetworkStream(Soc);
        SslStream mySslStream = new System.Net.Security.SslStream(nS, false, OnCertificateValidation);
        try
        {
            // Host is the name the server certificate must match.
            mySslStream.AuthenticateAsClient(Host);

        }
        catch (Exception ex)
        {
            Soc.Close();

            return null;
        }

        // A read that waits longer than 8 seconds throws and ends in the catch below.
        mySslStream.ReadTimeout = 8000;
        mySslStream.Write(SendBuffer, 0, SendBuffer.Length);
        // Gives the server 2 seconds to start replying before polling starts.
        System.Threading.Thread.Sleep(2000);

        // Polls up to 60 times, sleeping 100 ms when nothing is waiting. After a read that gave
        // data it reads again at once: the TLS layer may hold decrypted bytes the socket no
        // longer shows.
        int bytes = 0;
        for (int i = 0; i < 60; i++)
        {
            if (bytes > 0 || Soc.Available > 0)
            {
                try
                {
                    bytes = mySslStream.Read(ResultBuffer, 0, ResultBuffer.Length);
                    MemResult.Write(ResultBuffer, 0, bytes);
                    // Stops when the server closes the connection, once the whole page is in.
                    if (bytes == 0) { i = 60; }
                }
                catch (Exception ex)
                {

                    mySslStream.Close();
                    Soc.Close();
                    // A read error or timeout keeps what was received; with nothing received
                    // the caller gets null, as for a failed handshake.
                    return MemResult.Length > 0 ? MemResult : null;
                }
            }
            else { System.Threading.Thread.Sleep(100); }

        }
        // The returned stream's Position is at its end, so a caller must rewind it or use ToArray.
        mySslStream.Close();
        Soc.Close();
        return MemResult;
    }
}
