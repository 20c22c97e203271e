/*
 * Payment tiers from non-paying up to large, numbered zero to three.
 */
namespace Together {
public enum TGPayingUser
{
	TGNonPayingUser,
	TGSmallPaymentUser,
	TGMediumPaymentUser,
	TGLargePaymentUser,
}
}
