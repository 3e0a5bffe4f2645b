/*
 * Keeps saved progress (20 item slots and, for 100 levels, stars, hidden-item flags and BaoWu) in
 * three parallel copies. SDat holds plain values, SDat1 stores v * 1000 + 10000 and SDat2 stores v
 * * 0.001f. Loading reads HNNSavedData1-3 from Application.persistentDataPath, and
 * m_MakeOfficalData rebuilds SDat from SDat2 only where each SDat1/SDat2 pair agrees, else 0. The
 * Modefy methods update all three copies together, and SaveData writes SDat1, SDat2 and the
 * IMSaveData struct IM. Every file is a level-1 zlib stream with its first two byte pairs swapped.
 */
using System;
using System.Runtime.InteropServices;
using System.IO;
using ComponentAce.Compression;
using ComponentAce.Compression.Libs;
using ComponentAce.Compression.Libs.zlib;
using System.Linq;
using System.Text;
using UnityEngine;
/*
 * 非静态数据
*/
public class DataManager
{
    // 非静态数据
    private RSaveData SDat;		//存档
    /// <summary>
    /// v = 2 is stored as 12000 here and 0.002f in SDat2; both must be written together or
    /// m_Correct rejects the pair on the next load.
    /// </summary>
    private RSaveData1 SDat1;
    private RSaveData2 SDat2;
    /// <summary>
    /// Loaded from HNNSavedData3 and saved by marshaling the whole struct; it bypasses the
    /// SDat1/SDat2 check.
    /// </summary>
    public IMSaveData IM;		//排行榜数据

    public DataManager()
    {
        LoadSavedData();
    }

    // 读档-构造时读取
    public void LoadSavedData()
    {
        // Fresh copies come first, so calling this again discards unsaved changes, and a missing
        // file leaves its copy at zero.
        SDat = new RSaveData();
        SDat1 = new RSaveData1();
        SDat2 = new RSaveData2();
        IM = new IMSaveData();
        LoadData("HNNSavedData1");
        LoadData("HNNSavedData2");
        LoadData("HNNSavedData3");
        // Must run after HNNSavedData1 and HNNSavedData2 are read, since it compares the two
        // copies entry by entry.
        m_MakeOfficalData();
    }

    public void LoadData(string name)
    {
        // The .xml files hold the compressed binary written by SaveData1, SaveData2 and SaveIM.
        string path = Application.persistentDataPath + "/" + name + ".xml";
        Byte[] buffer = new Byte[0];
        // A missing file is skipped silently; both copies then stay 0, m_Correct(0, 0) fails ((0 -
        // 10000) / 1000 = -10 against 0) and SDat gets 0 anyway.
        if (File.Exists(path))
        {
            FileStream stream = new FileStream(path, FileMode.Open);
            BinaryReader br = new BinaryReader(stream);
            br.BaseStream.Seek(0, SeekOrigin.Begin);
            buffer = br.ReadBytes((int)br.BaseStream.Length);
            br.Close();
            stream.Close(); ;
            m_Load(name, buffer);
        }
    }

    //名称：m_LoadSavedData1
    //功能：载入存档信息
    private void m_LoadSavedData1(Byte[] ts)
    {
        int nSize = RSaveData1.size;
        // Only a placeholder that DecodingAndDecompress replaces on success; if decoding throws,
        // these 3360 zero bytes are parsed and every SDat1 entry reads 0.
        byte[] buffer = new byte[nSize];

        DecodingAndDecompress(ts, ref buffer);

        Stream stream = null;
        BinaryReader readFromMem = null;
        try
        {
            stream = new MemoryStream(buffer);
            readFromMem = new BinaryReader(stream);
            if (readFromMem.BaseStream.Position >= readFromMem.BaseStream.Length)
            {
                return;
            }
            // 道具
            for (int nLoop = 0; nLoop < SDat1.DaoJuInfo.Length; nLoop++)
            {
                // The 20 slots are read without an end check; a stream under 160 bytes throws
                // EndOfStreamException, caught below, keeping the slots already read.
                SDat1.DaoJuInfo[nLoop].ID = readFromMem.ReadInt32();
                SDat1.DaoJuInfo[nLoop].Num = readFromMem.ReadInt32();
            }
            //关卡信息
            for (int nLoop = 0; nLoop < SDat1.LData.Length; nLoop++)
            {
                // Each level takes 32 bytes (3 star ints, 4 hidden-item ints, BaoWu); a stream
                // ending on a level boundary leaves the remaining levels at 0.
                if (readFromMem.BaseStream.Position >= readFromMem.BaseStream.Length)
                {
                    break;
                }
                for (int nLoop2 = 0; nLoop2 < SDat1.LData[nLoop].Star.Length; nLoop2++)
                {
                    SDat1.LData[nLoop].Star[nLoop2] = readFromMem.ReadInt32();
                }
                for (int nLoop2 = 0; nLoop2 < SDat1.LData[nLoop].HideItem.Length; nLoop2++)
                {
                    SDat1.LData[nLoop].HideItem[nLoop2] = readFromMem.ReadInt32();
                }
                SDat1.LData[nLoop].BaoWu = readFromMem.ReadInt32();
            }
            stream.Close();
            readFromMem.Close();
        }
        catch (Exception err)
        {
            Debug.Log("Exception:" + err.ToString());
            return;
        }
        stream.Close();
        readFromMem.Close();
        stream = null;
        readFromMem = null;

    }

    //名称：m_LoadSavedData2
    //功能：载入存档信息
    private void m_LoadSavedData2(Byte[] ts)
    {
        // Same layout and steps as m_LoadSavedData1, reading 4-byte floats into SDat2.
        int nSize = RSaveData2.size;
        byte[] buffer = new byte[nSize];

        DecodingAndDecompress(ts, ref buffer);
        Stream stream = null;
        BinaryReader readFromMem = null;
        try
        {
            stream = new MemoryStream(buffer);
            readFromMem = new BinaryReader(stream);
            if (readFromMem.BaseStream.Position >= readFromMem.BaseStream.Length)
            {
                return;
            }
            for (int nLoop = 0; nLoop < SDat2.DaoJuInfo.Length; nLoop++)
            {
                SDat2.DaoJuInfo[nLoop].ID = readFromMem.ReadSingle();
                SDat2.DaoJuInfo[nLoop].Num = readFromMem.ReadSingle();
            }
            //关卡信息
            for (int nLoop = 0; nLoop < SDat2.LData.Length; nLoop++)
            {
                if (readFromMem.BaseStream.Position >= readFromMem.BaseStream.Length)
                {
                    break;
                }
                for (int nLoop2 = 0; nLoop2 < SDat2.LData[nLoop].Star.Length; nLoop2++)
                {
                    SDat2.LData[nLoop].Star[nLoop2] = readFromMem.ReadSingle();
                }
                for (int nLoop2 = 0; nLoop2 < SDat2.LData[nLoop].HideItem.Length; nLoop2++)
                {
                    SDat2.LData[nLoop].HideItem[nLoop2] = readFromMem.ReadSingle();
                }
                SDat2.LData[nLoop].BaoWu = readFromMem.ReadSingle();
            }
            stream.Close();
            readFromMem.Close();
        }
        catch (Exception err)
        {
            Debug.Log("Exception:" + err.ToString());
            return;
        }
        stream.Close();
        readFromMem.Close();
        stream = null;
        readFromMem = null;
    }

    /// <summary>
    /// Decodes both values to an int and compares: x = 11000 gives (11000 - 10000) / 1000 = 1 and y
    /// = 0.001f gives (int)1.0 = 1, a match. Division and cast truncate, so x = 11999 also decodes
    /// to 1.
    /// </summary>
    private bool m_Correct(int x, float y)
    {
        int tmpx = (x - 10000) / 1000;
        int tmpy = (int)(y * 1000);
        if (tmpx == tmpy)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// Loops over SDat's array lengths and indexes SDat1 and SDat2 the same way, so all three must
    /// keep 20 slots and 100 levels of 3 stars and 4 hidden items.
    /// </summary>
    private void m_MakeOfficalData()
    {
        //道具
        for (int nLoop = 0; nLoop < SDat.DaoJuInfo.Length; nLoop++)
        {
            if (m_Correct(SDat1.DaoJuInfo[nLoop].ID, SDat2.DaoJuInfo[nLoop].ID) &&
                m_Correct(SDat1.DaoJuInfo[nLoop].Num, SDat2.DaoJuInfo[nLoop].Num))
            {
                // The accepted value comes from SDat2 scaled back by 1000; Num and the level
                // fields are cast to byte, so values must fit in 0-255.
                SDat.DaoJuInfo[nLoop].ID = (int)(SDat2.DaoJuInfo[nLoop].ID * 1000);
                SDat.DaoJuInfo[nLoop].Num = (byte)(SDat2.DaoJuInfo[nLoop].Num * 1000);
            }
            else
            {
                SDat.DaoJuInfo[nLoop].ID = 0;
                SDat.DaoJuInfo[nLoop].Num = 0;
            }
        }

        //关卡信息
        for (int nLoop = 0; nLoop < SDat.LData.Length; nLoop++)
        {
            for (int nLoop2 = 0; nLoop2 < SDat.LData[nLoop].Star.Length; nLoop2++)
            {
                if (m_Correct(SDat1.LData[nLoop].Star[nLoop2], SDat2.LData[nLoop].Star[nLoop2]))
                {
                    SDat.LData[nLoop].Star[nLoop2] = (byte)(SDat2.LData[nLoop].Star[nLoop2] * 1000);
                }
                else
                {
                    SDat.LData[nLoop].Star[nLoop2] = 0;
                }
            }
            for (int nLoop2 = 0; nLoop2 < SDat.LData[nLoop].HideItem.Length; nLoop2++)
            {
                if (m_Correct(SDat1.LData[nLoop].HideItem[nLoop2], SDat2.LData[nLoop].HideItem[nLoop2]))
                {
                    SDat.LData[nLoop].HideItem[nLoop2] = (byte)(SDat2.LData[nLoop].HideItem[nLoop2] * 1000);
                }
                else
                {
                    SDat.LData[nLoop].HideItem[nLoop2] = 0;
                }
            }
            if (m_Correct(SDat1.LData[nLoop].BaoWu, SDat2.LData[nLoop].BaoWu))
            {
                SDat.LData[nLoop].BaoWu = (byte)(SDat2.LData[nLoop].BaoWu * 1000);
            }
            else
            {
                SDat.LData[nLoop].BaoWu = 0;
            }
        }
    }

    //名称：SaveData
    //功能：保存存档信息
    public void SaveData()
    {
        // SDat itself is not written; it persists only through SDat1 and SDat2, so changes must go
        // through the Modefy methods to be saved.
        SaveData1();
        SaveData2();
        SaveIM();
    }
    private void SaveData1()
    {
        int nPow = 0;
        // 3360 bytes: 20 slots x (4 + 4) = 160, plus 100 levels x 8 ints x 4 = 3200; the write
        // order must match m_LoadSavedData1's read order.
        byte[] buffer = new byte[RSaveData1.size];

        //道具
        for (int nLoop = 0; nLoop < SDat1.DaoJuInfo.Length; nLoop++)
        {
            // nPow is the running write offset, advanced by each field's BitConverter length, 4
            // for an int.
            byte[] b1 = BitConverter.GetBytes(SDat1.DaoJuInfo[nLoop].ID);
            AddBytes(ref buffer, ref b1, nPow);
            nPow += b1.Length;

            byte[] b2 = BitConverter.GetBytes(SDat1.DaoJuInfo[nLoop].Num);
            AddBytes(ref buffer, ref b2, nPow);
            nPow += b2.Length;
        }

        //关卡信息
        for (int nLoop = 0; nLoop < SDat1.LData.Length; nLoop++)
        {
            for (int nLoop2 = 0; nLoop2 < SDat1.LData[nLoop].Star.Length; nLoop2++)
            {
                byte[] b = BitConverter.GetBytes(SDat1.LData[nLoop].Star[nLoop2]);
                AddBytes(ref buffer, ref b, nPow);
                nPow += b.Length;
            }

            for (int nLoop2 = 0; nLoop2 < SDat1.LData[nLoop].HideItem.Length; nLoop2++)
            {
                byte[] b = BitConverter.GetBytes(SDat1.LData[nLoop].HideItem[nLoop2]);
                AddBytes(ref buffer, ref b, nPow);
                nPow += b.Length;
            }

            byte[] b1 = BitConverter.GetBytes(SDat1.LData[nLoop].BaoWu);
            AddBytes(ref buffer, ref b1, nPow);
            nPow += b1.Length;
        }
        // Deflate at level 1, then swap bytes 0-1 with 2-3; DecodingAndDecompress applies the same
        // swap to undo it.
        byte[] data = Compress(buffer, 1);
        byte[] temp = new byte[2];
        temp[0] = data[0];
        temp[1] = data[1];
        data[0] = data[2];
        data[1] = data[3];
        data[2] = temp[0];
        data[3] = temp[1];
        string path = Application.persistentDataPath + "/" + "HNNSavedData1" + ".xml";
        File.WriteAllBytes(path, data);
    }

    /// <summary>
    /// Mirrors SaveData1 with SDat2's 4-byte floats, giving the same 3360-byte layout.
    /// </summary>
    private void SaveData2()
    {
        int nPow = 0;
        byte[] buffer = new byte[RSaveData2.size];

        //道具
        for (int nLoop = 0; nLoop < SDat2.DaoJuInfo.Length; nLoop++)
        {
            byte[] b1 = BitConverter.GetBytes(SDat2.DaoJuInfo[nLoop].ID);
            AddBytes(ref buffer, ref b1, nPow);
            nPow += b1.Length;

            byte[] b2 = BitConverter.GetBytes(SDat2.DaoJuInfo[nLoop].Num);
            AddBytes(ref buffer, ref b2, nPow);
            nPow += b2.Length;
        }

        //关卡信息
        for (int nLoop = 0; nLoop < SDat2.LData.Length; nLoop++)
        {
            for (int nLoop2 = 0; nLoop2 < SDat2.LData[nLoop].Star.Length; nLoop2++)
            {
                byte[] b = BitConverter.GetBytes(SDat2.LData[nLoop].Star[nLoop2]);
                AddBytes(ref buffer, ref b, nPow);
                nPow += b.Length;
            }

            for (int nLoop2 = 0; nLoop2 < SDat2.LData[nLoop].HideItem.Length; nLoop2++)
            {
                byte[] b = BitConverter.GetBytes(SDat2.LData[nLoop].HideItem[nLoop2]);
                AddBytes(ref buffer, ref b, nPow);
                nPow += b.Length;
            }

            byte[] b1 = BitConverter.GetBytes(SDat2.LData[nLoop].BaoWu);
            AddBytes(ref buffer, ref b1, nPow);
            nPow += b1.Length;
        }
        byte[] data = Compress(buffer, 1);
        byte[] temp = new byte[2];
        temp[0] = data[0];
        temp[1] = data[1];
        data[0] = data[2];
        data[1] = data[3];
        data[2] = temp[0];
        data[3] = temp[1];
        string path = Application.persistentDataPath + "/" + "HNNSavedData2" + ".xml";
        File.WriteAllBytes(path, data);
    }

    /// <summary>
    /// Copies v into dest from offset p; dest must cover p + v.Length or the indexing throws
    /// IndexOutOfRangeException.
    /// </summary>
    private void AddBytes(ref byte[] dest, ref byte[] v, int p)
    {
        for (int nLoop = 0; nLoop < v.Length; nLoop++)
        {
            dest[p + nLoop] = v[nLoop];
        }
    }

    // 名称：GetSavedData
    // 功能：获取存档数据
    public RSaveData GetSavedData()
    {
        // Returns the live SDat object, not a copy; edits through it are not written by SaveData
        // and vanish at the next load.
        return SDat;
    }

    /// <summary>
    /// Sets hidden item idx2 of level idx1 to 1 in all three copies: 11000 in SDat1, 0.001f in
    /// SDat2. Only indexes past the end are ignored, so callers must pass non-negative values; the
    /// idx2 bound is read from level 0, as every level has 4 slots.
    /// </summary>
    public void ModefyHideItemData(int idx1, int idx2)
    {
        if (idx1 > SDat.LData.Length - 1)
        {
            return;
        }
        if (idx2 > SDat.LData[0].HideItem.Length - 1)
        {
            return;
        }
        SDat.LData[idx1].HideItem[idx2] = 1;

        SDat1.LData[idx1].HideItem[idx2] = SDat.LData[idx1].HideItem[idx2] * 1000 + 10000;
        SDat2.LData[idx1].HideItem[idx2] = SDat.LData[idx1].HideItem[idx2] * 0.001f;
    }

    /// <summary>
    /// Stops at the first slot that is empty (ID 0) or already holds id: an empty slot takes id and
    /// num, a matching one has its count replaced, not added to. If all 20 slots hold other IDs
    /// nothing changes. Example: id 5, num 2 store 15000 and 12000 in SDat1, 0.005f and 0.002f in
    /// SDat2.
    /// </summary>
    private void ModefyDaoJuData(int id, byte num)
    {
        for (int nLoop = 0; nLoop < SDat.DaoJuInfo.Length; nLoop++)
        {
            if (SDat.DaoJuInfo[nLoop].ID == 0)
            {
                SDat.DaoJuInfo[nLoop].ID = id;
                SDat.DaoJuInfo[nLoop].Num = num;

                SDat1.DaoJuInfo[nLoop].ID = id * 1000 + 10000;
                SDat1.DaoJuInfo[nLoop].Num = num * 1000 + 10000;

                SDat2.DaoJuInfo[nLoop].ID = id * 0.001f;
                SDat2.DaoJuInfo[nLoop].Num = num * 0.001f;

                break;
            }
            else if (SDat.DaoJuInfo[nLoop].ID == id)
            {
                //标记存档
                SDat.DaoJuInfo[nLoop].Num = num;
                SDat1.DaoJuInfo[nLoop].Num = num * 1000 + 10000;
                SDat2.DaoJuInfo[nLoop].Num = num * 0.001f;
                break;
            }
        }
    }

    /// <summary>
    /// lv = 3 becomes 13000 in SDat1 and 0.003f in SDat2; the bounds rule of ModefyHideItemData
    /// applies.
    /// </summary>
    public void ModefyStar(int idx1, int idx2, byte lv)
    {
        if (idx1 > SDat.LData.Length - 1)
        {
            return;
        }
        if (idx2 > SDat.LData[0].Star.Length - 1)
        {
            return;
        }
        SDat.LData[idx1].Star[idx2] = lv;

        SDat1.LData[idx1].Star[idx2] = SDat.LData[idx1].Star[idx2] * 1000 + 10000;
        SDat2.LData[idx1].Star[idx2] = SDat.LData[idx1].Star[idx2] * 0.001f;
    }

    /// <summary>
    /// Sets BaoWu to 1 in all three copies (11000 and 0.001f in the encoded ones).
    /// </summary>
    public void ModefySuccess(int idx)
    {
        if (idx > SDat.LData.Length - 1)
        {
            return;
        }
        SDat.LData[idx].BaoWu = 1;

        SDat1.LData[idx].BaoWu = SDat.LData[idx].BaoWu * 1000 + 10000;
        SDat2.LData[idx].BaoWu = SDat.LData[idx].BaoWu * 0.001f;
    }





    /// <summary>
    /// Maps each file name to its reader; other names are ignored.
    /// </summary>
    private void m_Load(string name, Byte[] ts)
    {
        if (!string.IsNullOrEmpty(name))
        {
            switch (name)
            {
            case "HNNSavedData1":
                    m_LoadSavedData1(ts);
                    break;
            case "HNNSavedData2":
                    m_LoadSavedData2(ts);
                    break;
            case "HNNSavedData3":
                    m_LoadIM(ts);
                    break;
            }
        }
    }

    /// <summary>
    /// The RSaveData1.size buffer is only a placeholder; on a decode failure its zero bytes are
    /// copied onto IM instead.
    /// </summary>
    private void m_LoadIM(byte[] ts)
    {
        int nSize = RSaveData1.size;
        byte[] buffer = new byte[nSize];

        DecodingAndDecompress(ts, ref buffer);
        BytesTOStruct(buffer, ref IM);
    }

    /// <summary>
    /// Marshals St into Marshal.SizeOf bytes of unmanaged memory and copies them out, so the result
    /// follows the marshaled layout.
    /// </summary>
    private byte[] StructToBytes<T>(T St)
    {
        int Size = Marshal.SizeOf(St);
        IntPtr Buffer = Marshal.AllocHGlobal(Size);
        Marshal.StructureToPtr(St, Buffer, true);
        byte[] Bt = new byte[Size];
        Marshal.Copy(Buffer, Bt, 0, Bt.Length);
        Marshal.FreeHGlobal(Buffer);
        return Bt;
    }

    /// <summary>
    /// Marshal, deflate at level 1, swap the first two byte pairs, write HNNSavedData3.
    /// </summary>
    private void SaveIM()
    {
        byte[] buffer = StructToBytes(IM);
        byte[] data = Compress(buffer, 1);
        byte[] temp = new byte[2];
        temp[0] = data[0];
        temp[1] = data[1];
        data[0] = data[2];
        data[1] = data[3];
        data[2] = temp[0];
        data[3] = temp[1];
        string path = Application.persistentDataPath + "/" + "HNNSavedData3" + ".xml";
        File.WriteAllBytes(path, data);
    }

    /// <summary>
    /// Copies at most Marshal.SizeOf(Rev) bytes into unmanaged memory and reads a new T from it, so
    /// extra input bytes are ignored.
    /// </summary>
    private void BytesTOStruct<T> (byte[] Bt , ref T Rev) where T : struct
    {
        int Size = Marshal.SizeOf(Rev);
        IntPtr Buffer = Marshal.AllocHGlobal(Size);
        Marshal.Copy(Bt,0,Buffer, Math.Min(Bt.Length, Size));
        Rev = (T)Marshal.PtrToStructure(Buffer, Rev.GetType());
        Marshal.FreeHGlobal(Buffer);
    }

    /// <summary>
    /// Swaps bytes 0-1 with 2-3 to undo the save-time swap, then inflates. Any exception, including
    /// input under 4 bytes, is logged and leaves dest untouched.
    /// </summary>
    public void DecodingAndDecompress(byte[] ts, ref byte[] dest)
    {
        try
        {
            Stream stream = new MemoryStream(ts);
            byte[] data = new byte[stream.Length];
            stream.Read(data, 0, (int)stream.Length);
            byte[] temp = new byte[2];
            temp[0] = data[0];
            temp[1] = data[1];
            data[0] = data[2];
            data[1] = data[3];
            data[2] = temp[0];
            data[3] = temp[1];
            dest = Decompress(data);
            stream.Close();
        }
        catch (Exception err)
        {
            Debug.Log("Exception:" + err.ToString());
        }
    }

    /// <summary>
    /// ZOutputStream without a level inflates; finish flushes the rest into memory before it is
    /// copied out.
    /// </summary>
    public byte[] Decompress(byte[] source)
    {
        using (MemoryStream memory = new MemoryStream())
        using (ZOutputStream stream = new ZOutputStream(memory))
        {
            stream.Write(source, 0, source.Length);
            stream.finish();
            return memory.ToArray();
        }
    }

    /// <summary>
    /// With a level, ZOutputStream deflates instead; every save here uses level 1.
    /// </summary>
    public byte[] Compress(byte[] source, int level)
    {
        using (MemoryStream memory = new MemoryStream())
        using (ZOutputStream stream = new ZOutputStream(memory, level))
        {
            stream.Write(source, 0, source.Length);
            stream.finish();
            return memory.ToArray();
        }
    }
};

/// <summary>
/// Plain slot values as held in SDat; DaoJuData1 and DaoJuData2 hold the encoded int and float
/// forms.
/// </summary>
public class DaoJuData
{
    public int ID;
    public byte Num;
    public DaoJuData()
    {
        ID = 0;
        Num = 0;
    }
};
public class DaoJuData1
{
    public int ID;
    public int Num;
    public DaoJuData1()
    {
        ID = 0;
        Num = 0;
    }
};
public class DaoJuData2
{
    public float ID;
    public float Num;
    public DaoJuData2()
    {
        ID = 0;
        Num = 0;
    }
};

/// <summary>
/// The 3 star and 4 hidden-item entries must match LevelSavedData1 and LevelSavedData2, which
/// m_MakeOfficalData indexes in parallel.
/// </summary>
public class LevelSavedData
{
    public byte BaoWu;
    public byte[] Star = new byte[3];

    public byte[] HideItem = new byte[4];	//道具

    public LevelSavedData()
    {
        BaoWu = 0;
        for (int nLoop = 0; nLoop < 3; nLoop++)
        {
            Star[nLoop] = 0;
        }
        for (int nLoop = 0; nLoop < 4; nLoop++)
        {
            HideItem[nLoop] = 0;
        }
    }
};

public class LevelSavedData1
{
    public int BaoWu;
    public int[] Star = new int[3];

    public int[] HideItem = new int[4];	//道具

    public LevelSavedData1()
    {
        BaoWu = 0;
        for (int nLoop = 0; nLoop < 3; nLoop++)
        {
            Star[nLoop] = 0;
        }
        for (int nLoop = 0; nLoop < 4; nLoop++)
        {
            HideItem[nLoop] = 0;
        }
    }
};

public class LevelSavedData2
{
    public float BaoWu;
    public float[] Star = new float[3];

    public float[] HideItem = new float[4];	//道具

    public LevelSavedData2()
    {
        BaoWu = 0;
        for (int nLoop = 0; nLoop < 3; nLoop++)
        {
            Star[nLoop] = 0;
        }
        for (int nLoop = 0; nLoop < 4; nLoop++)
        {
            HideItem[nLoop] = 0;
        }
    }
};

//存档数据
public class RSaveData
{
    // 道具信息
    // 道具ID(4Byte) 道具数量(1Byte)
    public DaoJuData[] DaoJuInfo = new DaoJuData[20];

    //关卡数量：100
    //每个关卡获得的星星个数，地图上藏着的道具是否已经获得(0暂没获得 1已得到)，此关卡是否已通关
    public LevelSavedData[] LData = new LevelSavedData[100];

    /// <summary>
    /// 900 = 20 slots x (4-byte ID + 1-byte Num) + 100 levels x 8 bytes.
    /// </summary>
    public static readonly int size = 900;

    public RSaveData()
    {
        for (int nLoop = 0; nLoop < DaoJuInfo.Length; nLoop++)
        {
            DaoJuInfo[nLoop] = new DaoJuData();
        }

        for (int nLoop = 0; nLoop < LData.Length; nLoop++)
        {
            LData[nLoop] = new LevelSavedData();
        }
    }
};
public class RSaveData1
{
    // 道具信息
    public DaoJuData1[] DaoJuInfo = new DaoJuData1[20];

    //关卡数量：100
    //每个关卡获得的星星个数，地图上藏着的道具是否已经获得(0暂没获得 1已得到)，此关卡是否已通关
    public LevelSavedData1[] LData = new LevelSavedData1[100];

    /// <summary>
    /// 3360 = 20 x 8 + 100 x 32 bytes, the buffer SaveData1 fills.
    /// </summary>
    public static readonly int size = 3360;

    public RSaveData1()
    {
        for (int nLoop = 0; nLoop < DaoJuInfo.Length; nLoop++)
        {
            DaoJuInfo[nLoop] = new DaoJuData1();
        }

        for (int nLoop = 0; nLoop < LData.Length; nLoop++)
        {
            LData[nLoop] = new LevelSavedData1();
        }
    }
};
/// <summary>
/// SaveData2 writes fields one by one with BitConverter, so this layout attribute does not shape
/// the saved file.
/// </summary>
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public class RSaveData2
{
    // 道具信息
    public DaoJuData2[] DaoJuInfo = new DaoJuData2[20];

    //关卡数量：100
    //每个关卡获得的星星个数，地图上藏着的道具是否已经获得(0暂没获得 1已得到)，此关卡是否已通关
    public LevelSavedData2[] LData = new LevelSavedData2[100];

    public static readonly int size = 3360;

    public RSaveData2()
    {
        for (int nLoop = 0; nLoop < DaoJuInfo.Length; nLoop++)
        {
            DaoJuInfo[nLoop] = new DaoJuData2();
        }

        for (int nLoop = 0; nLoop < LData.Length; nLoop++)
        {
            LData[nLoop] = new LevelSavedData2();
        }
    }
};
