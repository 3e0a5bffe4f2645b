// 地图上的坐标/朝向 (MapData 的字段类型)
public struct PosisionInMap
{
}
