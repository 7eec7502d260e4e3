/*
 * A troubleshooter check under Program_BR.TCP_STACK_HUNG whose runTests always returns true.
 */
using Ixledor.Help.Troubleshooter;

internal sealed class PassingCheck : AbstractTShootCheck {

    public PassingCheck(AddReportItem r)
        : base(Program_BR.TCP_STACK_HUNG, 0, r) {
    }

    public override bool runTests() {

        return true;
    }
}
