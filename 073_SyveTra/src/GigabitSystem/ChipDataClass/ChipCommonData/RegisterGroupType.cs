namespace SyveTra.GigabitSystem.ChipDataClass.ChipCommonData
{
    /// <summary>Register group of a driver chip a command writes or reads; the slices name the same group in several ways.</summary>
    public enum RegisterGroupType
    {
        FirstGroupReg = 1,
        G1GroupReg = FirstGroupReg,
        SecondGroupReg = 2,
        G2GroupReg = SecondGroupReg,
        ThirdGroupReg = 3,
        G3GroupReg = ThirdGroupReg,
        ForthGroupReg = 4,
        G4GroupReg = ForthGroupReg,
        SpecialGroupReg = 5,
        SpecialRegGroup = SpecialGroupReg,
        SpecialRegister = SpecialGroupReg,
        SpecialRegisterGroup = SpecialGroupReg,
        Special = SpecialGroupReg,
        SpecialGroup1 = SpecialGroupReg,
    }
}
