//Translation ids of the abilities' names (Ability_X) and descriptions (Ability_X_Secret), in AbilityFactory's order
public static class DialogId
{
	public const int Ability_Fracture = 3956;
	public const int Ability_Fracture_Secret = 3957;
	public const int Ability_Sharpen = 3958;
	public const int Ability_Sharpen_Secret = 3959;
	public const int Ability_Bite = 3960;
	public const int Ability_Bite_Secret = 3961;
	public const int Ability_Backstab = 3962;
	public const int Ability_Backstab_Secret = 3963;
	public const int Ability_Petrify = 3964;
	public const int Ability_Petrify_Secret = 3965;
	public const int Ability_Fortify = 3966;
	public const int Ability_Fortify_Secret = 3967;
	public const int Ability_Conjure = 3968;
	public const int Ability_Conjure_Secret = 3969;
	public const int Ability_BatEminion = 3970;
	public const int Ability_BatEminion_Secret = 3971;
	public const int Ability_Revitalize = 3972;
	public const int Ability_Revitalize_Secret = 3973;
	public const int Ability_Daemon = 3974;
	public const int Ability_Daemon_Secret = 3975;
	public const int Ability_Magus = 3976;
	public const int Ability_Magus_Secret = 3977;
	public const int Ability_Clarity = 3978;
	public const int Ability_Clarity_Secret = 3979;
	public const int Ability_Greed = 3980;
	public const int Ability_Greed_Secret = 3981;
	public const int Ability_Vigour = 3982;
	public const int Ability_Vigour_Secret = 3983;
}
