/*
 * Play-mode test bench for gladiator skins, with the original gladiator kept inactive as a
 * template. Space replaces the current clone with one wearing a random skin. F, a left click or,
 * with auto-update on, every fifth frame rebuild the clone from the fixed config. H steps through
 * the helmet color sets, and every 200 frames unused assets are unloaded.
 */
using UnityEngine;

public class SkinTester : MonoBehaviour
{
    public SkinConfigScriptableObject fixedConfig;
    public GameObject helmet;
    public HelmetColorsScriptableObject[] helmetColorToTest;
    public GameObject originalGladiator;
    public bool enableFixedConfigAutoUpdate;

    private GameObject currentGladiator;
    private int helmetColorIndex;

    private void Update()
    {
        if (Input.GetKeyDown(KeyCode.Space))
        {
            originalGladiator.SetActive(false);
            Destroy(currentGladiator);
            currentGladiator = Instantiate(originalGladiator, originalGladiator.transform.position, originalGladiator.transform.rotation);
            currentGladiator.SetActive(true);

            SkinManager.SkinConfig skinConfig = currentGladiator.GetComponent<FighterVisualAspectConfigurator>().GenerateRandomSkinConfig();

            currentGladiator.GetComponent<FighterVisualAspectConfigurator>().ApplySkinConfig(skinConfig, currentGladiator.GetComponent<FighterEquipment>().GetItem(SlotType.Head));
        }

        if (Input.GetKeyDown(KeyCode.F) || Input.GetMouseButtonDown(0))
        {
            UpdateFixedConfig();
        }

        // Time.frameCount % 5 == 1 fires on frames 1, 6, 11 and so on.
        if (enableFixedConfigAutoUpdate && Time.frameCount % 5 == 1)
        {
            UpdateFixedConfig();
        }
		
		if(Time.frameCount % 200 == 1)
		{
			Resources.UnloadUnusedAssets();
		}
		
		if(Input.GetKeyDown(KeyCode.H))
		{
			// Renderer.material gives this renderer its own material instance, so the shared
			// material is left unchanged.
			Material helmetMaterial = helmet.GetComponent<Renderer>().material;
			
			helmetMaterial.SetColor("_Color1", helmetColorToTest[helmetColorIndex].color1);
			helmetMaterial.SetColor("_Color2", helmetColorToTest[helmetColorIndex].color2);
			helmetMaterial.SetColor("_Color3", helmetColorToTest[helmetColorIndex].color3);
			helmetMaterial.SetColor("_Color4", helmetColorToTest[helmetColorIndex].color4);
			
			// The index wraps around: with three color sets it goes 0, 1, 2, then back to 0.
			helmetColorIndex ++;
			
			if(helmetColorIndex >= helmetColorToTest.Length)
			{
				helmetColorIndex = 0;
			}
			
		}
		
    }

    private void UpdateFixedConfig()
    {
        // The template is kept inactive. Each clone is created at the template's position and
        // rotation, then activated, replacing the previous clone.
        originalGladiator.SetActive(false);
        SkinManager.SkinConfig tempConfig = new SkinManager.SkinConfig();
        tempConfig.Clone(fixedConfig.skinConfig);

        Destroy(currentGladiator);
        currentGladiator = Instantiate(originalGladiator, originalGladiator.transform.position, originalGladiator.transform.rotation);
        currentGladiator.SetActive(true);
        currentGladiator.GetComponent<FighterVisualAspectConfigurator>().ApplySkinConfig(fixedConfig.skinConfig,currentGladiator.GetComponent<FighterEquipment>().GetItem(SlotType.Head));
        tempConfig = null;

        // Helmet colors are copied from the fixed config only when a helmet is assigned.
        if (helmet != null)
        {
            Material helmetMaterial = helmet.GetComponent<Renderer>().material;
            
            helmetMaterial.SetColor("_Color1", fixedConfig.skinConfig.helmetColor1);
            helmetMaterial.SetColor("_Color2", fixedConfig.skinConfig.helmetColor2);
            helmetMaterial.SetColor("_Color3", fixedConfig.skinConfig.helmetColor3);
            helmetMaterial.SetColor("_Color4", fixedConfig.skinConfig.helmetColor4);
        }
    }
}
