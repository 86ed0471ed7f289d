/*
 * Declares the enums that MultiMediaAccessors returns for its enum-typed settings; every member
 * has an explicit number counting up from 0, and a stored number selects the member with that
 * value.
 */
using Obrotro.GroupPolicy.Accessors;

namespace Obrotro.GroupPolicy.GpfxObjects
{
	public enum EnumFlashBehavior
	{
		Disable = 0,
		Enable = 1,
		Block = 2,
	}

	public enum EnumHDXFlashLoadManagement
	{
		Unconfigured = 0,
		SmallContent = 1,
		SmallContentWRedirection = 2,
		NoServerSide = 3,
	}

	public enum EnumSoundQuality
	{
		Low = 0,
		Medium = 1,
		High = 2,
	}

	public enum EnumTranscodingVideoQuality
	{
		Unconfigured = 0,
		P1080 = 1,
		P720 = 2,
		P480 = 3,
		P380 = 4,
		P240 = 5,
	}

	public enum EnumVideoLoadManagement
	{
		Unconfigured = 0,
		SFSR = 1,
		SFCR = 2,
		CFCR = 3,
	}

}
