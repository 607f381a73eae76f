/*
 * Lists chip manufacturers with explicit values 0 to 23, each carrying a Description string.
 * Unknown is 0, so it is the value of an unset or defaulted field. Its Description string is the
 * same one ChipTypeEnum.Unknown uses. Because values are explicit, a new manufacturer needs the
 * next free number, 24, rather than just a place in the list. Renumbering would change what any
 * integer cast to this enum means.
 */
using System.ComponentModel;

namespace ChipCommon.Enums
{
	public enum ChipFactoryEnum
	{
		[Description("Module_unknown_Commpany")]
		Unknown = 0,
		[Description("Factory_CHIPONE")]
		CHIPONE = 1,
		[Description("Factory_Macroblock")]
		Macroblock = 2,
		[Description("Factory_SHIXIN")]
		SHIXIN = 3,
		[Description("Factory_SM_MICRO")]
		SM_MICRO = 4,
		[Description("Factory_NOVATEK")]
		NOVATEK = 5,
		[Description("Factory_DEVELOPER")]
		DEVELOPER = 6,
		[Description("Factory_CHIP_FOUNTAIN")]
		CHIP_FOUNTAIN = 7,
		[Description("Factory_CETC")]
		CETC = 8,
		[Description("Factory_Raffar_Technology_Corp")]
		Raffar_Technology_Corp = 9,
		[Description("Factory_Sumacro_Technologies_Co")]
		Sumacro_Technologies_Co = 10,
		[Description("Factory_MY_Semi")]
		MY_Semi = 11,
		[Description("Factory_TEXAS_INSTRUMENTS")]
		TEXAS_INSTRUMENTS = 12,
		[Description("Factory_FINE_MAD")]
		FINE_MAD = 13,
		[Description("Factory_GWSEMI")]
		GWSEMI = 14,
		[Description("Factory_SiliconCore")]
		SiliconCore = 15,
		[Description("Factory_SZUCS")]
		SZUCS = 16,
		[Description("Factory_Big_Cat")]
		Big_Cat = 17,
		[Description("Factory_Technology")]
		Technology = 18,
		[Description("Factory_Double_Microelectronics_Corporation")]
		Double_Microelectronics_Corporation = 19,
		[Description("Factory_Raydium_Semiconductor_Corporation")]
		Raydium_Semiconductor_Corporation = 20,
		[Description("Factory_Originsilicon_Integrated_Circuit_Company")]
		Originsilicon_Integrated_Circuit_Company = 21,
		[Description("Factory_TBS")]
		TBS = 22,
		[Description("Factory_PURESEMI")]
		PURESEMI = 23,
	}
}
