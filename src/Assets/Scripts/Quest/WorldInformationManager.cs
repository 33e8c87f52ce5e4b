using System.Collections.Generic;
using System.Linq;

//Knows every piece of world information there is (WorldInformationFactory), by id, by category and by fight
public class WorldInformationManager : Singleton<WorldInformationManager>
{
	private List<WorldInformation> worldInformation = new List<WorldInformation> ();

	public void InitWorldInformation ()
	{
		worldInformation = WorldInformationFactory.CreateWorldInformation ();
	}

	public WorldInformation GetWorldInformation (int id)
	{
		return worldInformation.FirstOrDefault (x => x.Id == id);
	}

	public List<WorldInformation> GetWorldInformation (WorldInformationCategory category)
	{
		return worldInformation.Where (x => x.Category == category).ToList ();
	}

	//The information a won fight gives: each spirit brother his own, else the next one of the monster's achievement
	public WorldInformation GetWorldInformationFromFight (EnemyEnum enemy)
	{
		switch (enemy) {
		case EnemyEnum.SPIRIT_BROTHER1:
			return GetWorldInformation (WorldInformationId.PaperWork);
		case EnemyEnum.SPIRIT_BROTHER2:
			return GetWorldInformation (WorldInformationId.PaperWork2);
		case EnemyEnum.SPIRIT_BROTHER3:
			return GetWorldInformation (WorldInformationId.PaperWork3);
		}
		Achivement achivement = Singleton<AchivementsManager>.Instance.GetAchivement (enemy);
		if (achivement == null) {
			return null;
		}
		List<int> ids = achivement.WorldInformationId.Select (x => (int)x).ToList ();
		int id = ids.FirstOrDefault (x => !Singleton<Character>.Instance.HasWorldInformation (x));
		return GetWorldInformation (id != 0 ? id : ids.FirstOrDefault ());
	}
}
