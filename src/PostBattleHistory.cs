/*
 * Request body for fetching history; type selects battle or revenge records.
 */
using LitJson;

public class PostBattleHistory : BasePostInfo {

    public int type;    //0-battle, 1-revenge
}
