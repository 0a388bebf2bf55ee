using UnityEngine;

public class CashRegisterScene : ShopScene {
	
	[SerializeField]
	private CameraDrag cameraDrag;

	private Cashes cashes;
	private CashRegister register;



	/// <summary>
	/// Looks up the Cashes and CashRegister children and initializes the register; OnAnimalPay
	/// depends on both, so this must run first.
	/// </summary>
	public override void InitializeScene()
	{
		cashes = GetComponentInChildren<Cashes>();
		register = GetComponentInChildren<CashRegister>();
		register.Initialize();
		IcecreamAnimalManager.AnimalInstance.MoveToPurchaseWindow();
	}
	
	
	public override void StartScene()
	{
		IcecreamAnimalManager.AnimalInstance.TryMoveToNearPruchaseWindowPosition();
	}
	
	public void OnAnimalPay()
	{
		cashes.GetPriceAndInitializeCash();
		register.OpenDrawer();
		// The handler is added only after the drawer opens, and OnRegisterGetMoney removes it on
		// its first call, so one payment saves and sends the animal away once.
		register.OnRegisterGetMoney += OnRegisterGetMoney;
	}
	
	private void OnRegisterGetMoney()
	{
		register.OnRegisterGetMoney -= OnRegisterGetMoney;
		SaveData();
		IcecreamAnimalManager.AnimalInstance.Leave();		
	}
	
	private void SaveData()
	{
		IcecreamSaveDataManager.AddMoney(IcecreamSaveDataManager.currentIcecreamPrice);
		// Zeroing the price after adding it stops a repeated save from counting the same price
		// twice.
		IcecreamSaveDataManager.currentIcecreamPrice=0;
		IcecreamSaveDataManager.Save();
	}
	
	public void RestartIcecreamFlow()
	{
		cameraDrag.Initialize();
		IcecreamAnimalManager.DestroyAnimalInstance();
		GoToMakeIcecreamScene();
	}
	
	private void GoToMakeIcecreamScene()
	{
		SceneStepManager.GoToScene(SceneType.MakeIcecreamScene ,2f );
	}
	
}
