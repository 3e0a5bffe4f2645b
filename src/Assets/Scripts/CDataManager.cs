/*
 * Loads the item table from the Resources asset Data/ITEM when constructed and answers lookups by
 * level. The asset is a zlib stream with its first two byte pairs swapped: DecodingAndDecompress
 * swaps them back and inflates through Decompress. m_LoadItemData then reads up to 31 fixed 4-byte
 * RItemData records into m_ItemArr, which GetItemDataByLevelID scans in order.
 */
using System;
using System.Runtime.InteropServices;
using System.Collections;
using System.IO;
using ComponentAce.Compression;
using ComponentAce.Compression.Libs;
using ComponentAce.Compression.Libs.zlib;
using System.Linq;

using UnityEngine;

public class CDataManager
{
    private const string  DATA_PATH = "Data/";

    // 静态数据
    private ArrayList m_ItemArr = new ArrayList();	//道具

    public CDataManager()
    {
        // Loading runs inside the constructor, so the table is filled before any lookup; if the
        // asset is missing, LoadData returns and the list stays empty.
        LoadData("ITEM");
    }
    //道具表
    public void m_LoadItemData(TextAsset ts)
    {
        int nSize = RItemData.size;
        // 31 records of RItemData.size = 4 bytes gives 124 zeroed bytes; a successful decode
        // replaces this array, but if decoding throws it is kept, and the loop then reads 31
        // records with every field 0.
        byte[] buffer = new byte[nSize * 31];
        DecodingAndDecompress(ts, ref buffer);
        Stream stream = null;
        BinaryReader readFromMem = null;
        try
        {
            stream = new MemoryStream(buffer);
            readFromMem = new BinaryReader(stream);
            for (int nLoop = 0; nLoop < 31; nLoop++)
            {
                // Stops when the data ends on a record boundary, e.g. 40 decoded bytes give 10
                // records; a partial trailing record throws inside the try, keeping the records
                // already added.
                if (readFromMem.BaseStream.Position >= readFromMem.BaseStream.Length)
                {
                    break;
                }
                RItemData cData = new RItemData(0);
                cData.LevelID = readFromMem.ReadUInt16();
                cData.ItemId = readFromMem.ReadByte();
                cData.ItemNum = readFromMem.ReadByte();
                m_ItemArr.Add(cData);
            }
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
    /// Returns the first record whose LevelID matches, or a zeroed RItemData when none does, so
    /// ItemId 0 can mean either no entry or a stored zero.
    /// </summary>
    public RItemData GetItemDataByLevelID(ushort id)
    {
        RItemData cData = new RItemData(0);
        for (int nLoop = 0; nLoop < m_ItemArr.Count; nLoop++)
        {
            RItemData RData = (RItemData)m_ItemArr[nLoop];
            if (RData.LevelID == id)
            {
                return RData; 
            }
        }
        return cData;
    }

    public void LoadData(string name)
    {
        TextAsset ts = Resources.Load(DATA_PATH + name, typeof(TextAsset)) as TextAsset;
        if (ts == null)
        {
            return;
        }
        m_Load(name, ts);
    }

    private void m_Load(string name, TextAsset ts)
    {
        if (!string.IsNullOrEmpty(name))
        {
            switch (name)
            {
                case "ITEM":
                    m_LoadItemData(ts);
                    break;
            }
        }
    }

    public void DecodingAndDecompress(TextAsset ts, ref byte[] dest)
    {
        try
        {
            if (ts == null)
            {
                return;
            }
            Stream stream = new MemoryStream(ts.bytes);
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

    public byte[] Decompress(byte[] source)
    {
        // ZOutputStream built without a level inflates what is written to it; finish flushes the
        // rest into memory before it is copied out.
        using (MemoryStream memory = new MemoryStream())
        using (ZOutputStream stream = new ZOutputStream(memory))
        {
            stream.Write(source, 0, source.Length);
            stream.finish();
            return memory.ToArray();
        }
    }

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



/*
 * 静态数据
*/
//道具表
[StructLayout(LayoutKind.Sequential, Pack = 1)]
public struct RItemData
{
    public UInt16 LevelID;
    public byte ItemId;
    public byte ItemNum;
    public RItemData(int id = 0)
    {
        LevelID = 0;
        ItemId = 0;
        ItemNum = 0;
    }
    /// <summary>
    /// Two bytes for LevelID plus one each for ItemId and ItemNum; Pack = 1 keeps the marshaled
    /// layout at these 4 bytes.
    /// </summary>
    public static readonly int size = 4;
}
