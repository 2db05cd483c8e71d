/*
 * Request body for a battle start, carrying the type, sig, credit and name.
 */
using LitJson;

public class PostBattleStart : BasePostInfo {

    public int type;    //0-battle, 1-revenge
    public long sig;
    public int credit;
    public string name;
}
