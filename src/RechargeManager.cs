/*
 * Holds a selected charge choice and the index of its slot.
 */
using net_protocol;
public class RechargeManager {
    public PBChargeChoice mRechargeChoice;
    public int curSelSlotIndex;
}
