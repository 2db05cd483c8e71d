/*
 * Turns an amount in cents into yuan text using localized custom number formats.
 */
using UI;

public static class MonkeyTools {
    public static string GetMoneyString(int totalCash, bool hasFloat = true) {
        float yuan;
        if (hasFloat){
            yuan = totalCash / 100f;
            // Below 100, the 0.00 pattern keeps the leading zero: with the default texts 50 gives
            // 0.50元, where .00 would give .50元, and 150 gives 1.50元.
            return yuan.ToString(totalCash < 100 ? LocalizationManager.GetText(88030, "0.00元")  : LocalizationManager.GetText(88031, ".00元") );
        }else{
            yuan = totalCash / 100f;
            return yuan.ToString(LocalizationManager.GetText(88027, "0元"));
        }
    }
}
