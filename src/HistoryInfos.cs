/*
 * History reply data: success totals plus one entry per recorded battle.
 */
using LitJson;
using System.Collections.Generic;

public class HistoryInfos {

    public int totalBattle;		//成功的总抢夺次数
    public int totalRevenge;	//成功的总反杀次数
    public List<HistoryUserInfo> list;
}
