/*
 * Bit flags naming platforms; members can be combined with bitwise OR.
 */
using System;

namespace NorsaRio
{
	[Flags]
	public enum Platform
	{
		None = 0,
		/// <summary>
		/// Any shares zero with None.
		/// </summary>
		Any = 0,
		/// <summary>
		/// All sets the low 24 bits.
		/// </summary>
		All = 16777215,
		PC = 1,
		Mac = 2,
		Linux = 4,
		Steam = 8,
		Handheld = 16,
		Ios = 32,
		Android = 64,
		PS3 = 128,
		PS4 = 256,
		XBoxOne = 512,
		XBox360 = 1024,
		Web = 2048,
		WinPhone81 = 4096
	}
}
