/*
 * Holds one purchasable offer as public fields: name, price, Ring, Gold and item counts, two text
 * fields and an image name, each copied unchanged by the constructor.
 */
using UnityEngine;

public class BuyInfo {
	public string Name;//商品名称
	public float RMB;//商品价格
	public int Ring;//神石数
	public int Gold;//金币数
	public int ItemNum;//物品数量
	public string info;
	public string zhekou;//折扣国服的基础
	public string imgName;

	//构造函数
	public BuyInfo(string name,float rmb,int ring,int gold,int item,string info,string zhekou,string imgName){
		Name=name;
		RMB=rmb;
		Ring=ring;
		Gold=gold;
		ItemNum=item;
		this.info=info;
		this.zhekou=zhekou;
		this.imgName=imgName;
	}
}
