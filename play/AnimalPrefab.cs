// The customer animal prefabs (prefab/animal/<type>) that IcecreamAnimalManager instantiates: the animal with its
// point, cloth and effect helpers, a model with the Animator and the head and eye bones, and the eat effect.
using UnityEngine;

namespace Play
{
	public static class AnimalPrefab
	{
		/// <summary>The animals that the customer manager and the background generator pick: all but None and Giraffe.</summary>
		public static readonly AnimalType[] Types = { AnimalType.Pig, AnimalType.Hippo, AnimalType.Bear, AnimalType.Cow };

		// The Animator states that play once (seconds) before going back to Idle; Walk loops.
		static readonly (string state, float length)[] oneShots =
		{
			("Hello", 1.5f), ("FirstBall", 1.5f), ("Amazing1", 1.5f), ("Amazing2", 1.5f), ("Sad", 1.5f), ("Chew", 1f),
			("Cheer", 1.5f), ("Lick", 3f), ("Pay", 1.5f), ("Byebye", 1.5f)
		};

		public static void Register()
		{
			foreach (AnimalType type in Types)
			{
				AnimalType t = type;
				Host.RegisterPrefab("prefab/animal/" + t, () => Create(t));
			}
		}

		static GameObject Create(AnimalType type)
		{
			GameObject animal = Build.Object(type.ToString());

			// The model is a child: leaning moves the Animator's object along its local x.
			GameObject model = Build.Object("model", animal);
			GameObject head = Build.Object("head", model, new Vector3(0, 1.5f, 0));
			GameObject mouth = Build.Object("mouth", head, new Vector3(0, -0.2f, 0.3f));
			GameObject leftEye = Build.Object("lefteye", head, new Vector3(0.15f, 0.15f, 0.3f));
			GameObject rightEye = Build.Object("righteye", head, new Vector3(-0.15f, 0.15f, 0.3f));

			Animator animator = model.AddComponent<Animator>();
			animator.SetDefaultState(0, "Idle");
			foreach ((string state, float length) in oneShots) animator.SetStateLength(state, length);
			Build.Add<AnimalHeadMoveHelper>(model, ("headBone", head.transform), ("leftEyeBone", leftEye.transform),
				("rightEyeBone", rightEye.transform));
			model.AddComponent<AnimalHeadMoveChecker>();

			ParticleSystem eatEffect = Build.Object("eateffect", animal).AddComponent<ParticleSystem>();

			Build.Add<IcecreamAnimal>(animal, ("type", type));
			Build.Add<IcecreamAnimalPointHelper>(animal, ("mouth", mouth.transform));
			animal.AddComponent<IcecreamAnimalClothHelper>();
			Build.Add<AnimalEffectHelper>(animal, ("eatEffect", eatEffect));
			return animal;
		}
	}
}
