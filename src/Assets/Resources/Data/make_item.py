#!/usr/bin/env python3
# 生成 ITEM.bytes: 每关送的固定道具 (CDataManager 读, GoodsForm/MainFormGoods 显示在第一格)。
# 记录: UInt16 LevelID (小端), byte ItemId, byte ItemNum; 最多 31 条 (关卡 0-30, 0 是新手关 "0-1")。
# ItemId: 1 箱子, 2 钱, 3 图钉, 4 骨头, 5 花, 6 毒针。
# 整个表用 zlib 压缩, 然后第 0-1 字节与第 2-3 字节互换 (CDataManager.DecodingAndDecompress 换回来再解压)。
# 送的是到该关已经介绍过的道具, 每关 1 个:
#   0-1 钱 (新手关扔钱), 2-15 箱子 (2-1 介绍), 16-17 图钉 (16-1 介绍), 18-23 骨头 (18-1 狗和骨头),
#   24-25 花 (24-1 介绍), 26-30 毒针 (26-1 介绍)。
import os
import struct
import zlib

def item_for(level):
    if level <= 1:
        return 2
    if level <= 15:
        return 1
    if level <= 17:
        return 3
    if level <= 23:
        return 4
    if level <= 25:
        return 5
    return 6

table = b"".join(struct.pack("<HBB", level, item_for(level), 1) for level in range(31))
data = bytearray(zlib.compress(table))
data[0:2], data[2:4] = data[2:4], data[0:2]
with open(os.path.join(os.path.dirname(os.path.abspath(__file__)), "ITEM.bytes"), "wb") as f:
    f.write(data)
