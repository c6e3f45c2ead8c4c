/*
 * Builds the app's main scene in code for a run driven by Program, which calls Build whenever no
 * --scene is given. Build first hands the screen-root table, one asset and the animation clips to
 * their registries, then makes every scene object under one inactive root. BootstrapTheApp gets
 * three camera-and-canvas sets from Stuff, two more targets on the main canvas from Target, and
 * one module entry for each StartupModules type, in that array's order. The games bridge and two
 * scene-wide objects join the root, and only then is the root switched on, so every component
 * under it wakes with its fields already set.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

using Fenremex.App;
using Fenremex.App.Bridges;
using Fenremex.App.IAP;
using Fenremex.App.Landing;
using Fenremex.App.Login;
using Fenremex.App.NotificationMessage;
using Fenremex.App.ParentHome;
using Fenremex.App.Settings;
using Fenremex.App.UI;
using Fenremex.App.UpdateApp;
using Fenremex.App.UserTile;
using Fenremex.Core.IOC;
using Fenremex.Core.Network;
using Fenremex.TheApp;
using Fenremex.TheApp.Modules;

namespace Fenremex.Start {

	/// <summary>
	/// Does the main scene's part: the cameras, canvases and targets that BootstrapTheApp links to,
	/// the startup modules it loads in order, and the component at the root of each screen that a
	/// screen builder instantiates. Prefabs are blank placeholders made from those components.
	/// </summary>
	public static class TheScene {

		/// <summary>
		/// The components at the root of each screen, keyed by the builder's field.
		/// </summary>
		public static readonly Dictionary<string, Type[]> ScreenRoots = new Dictionary<string, Type[]> {
			// workflow layers
			{ "AppWorkflowManager.loginWorkflowBuilder", new[] { typeof(LoginWorkflow), typeof(SettingsOnBackTransition), typeof(UserTilesOnLoginTransition), typeof(UserTilesOnLandingTransition) } },
			{ "AppWorkflowManager.parentWorkflowBuilder", new[] { typeof(ParentWorkflow) } },
			{ "AppWorkflowManager.studentWorkflowBuilder", new[] { typeof(StudentWorkflow) } },
			{ "AppWorkflowManager.appUpdateBuilder", new[] { typeof(UpdateAppScreen) } },
			{ "AppWorkflowManager.notificationPopUpBuilder", new[] { typeof(NotificationMessageContainer), typeof(NotificationPopUp) } },
			{ "AppWorkflowManager.loadingSplashBuilder", new[] { typeof(LoadingSplash) } },
			{ "ScreenHUD_UI/errorMessagePanel", new[] { typeof(ErrorMessagePanelLayout) } },
			// login
			{ "LoginWorkflow.landingScreen", new[] { typeof(LandingScreen) } },
			{ "LoginWorkflow.loginScreen", new[] { typeof(LoginScreen) } },
			{ "LoginScreen/Explanation", new[] { typeof(Text) } },
			{ "LoginWorkflow.settingsScreen", new[] { typeof(SettingsScreen) } },
			{ "LoginWorkflow.sidkClosedScreen", new[] { typeof(SIDKClosedScreen) } },
			{ "LoginWorkflow.sidkClosedScreenStatic", new[] { typeof(SIDKClosedScreen) } },
			{ "LoginWorkflow.userTilesScreen", new[] { typeof(UserTilesScreen) } },
			{ "UserTilesScreen/UserTiles/itemPrefab", new[] { typeof(UserTile) } },
			{ "SettingsOnBackTransition.landingScreen", new[] { typeof(LandingScreen) } },
			{ "SettingsOnBackTransition.settingsScreen", new[] { typeof(SettingsScreen) } },
			{ "UserTilesOnLoginTransition.userTilesScreen", new[] { typeof(UserTilesScreen) } },
			{ "UserTilesOnLoginTransition.loginScreen", new[] { typeof(LoginScreen) } },
			{ "UserTilesOnLandingTransition.userTilesScreen", new[] { typeof(UserTilesScreen) } },
			{ "UserTilesOnLandingTransition.landingScreen", new[] { typeof(LandingScreen) } },
			{ "SettingsScreen/countryPicker/listBuilder/itemPrefab", new[] { typeof(Country) } },
			{ "SettingsScreen/countryPicker/listBuilder/itemPrefab/Title/icon", new[] { typeof(Image) } },
			// student home
			{ "StudentWorkflow.studentHomeScreen", new[] { typeof(Fenremex.App.StudentHome.StudentHomeScreen), typeof(Fenremex.App.StudentHome.HomeHeader), typeof(Fenremex.App.StudentHome.SubjectScrollContainer), typeof(Fenremex.App.StudentHome.FeaturedMissionScrollContainer), typeof(Fenremex.App.StudentHome.FeaturedGoodieShopController), typeof(Fenremex.App.StudentHome.FeaturedSplashBattleController), typeof(Fenremex.App.StudentHome.FeaturedBigLiveBattleController), typeof(StudentHomeLayout) } },
			{ "StudentHomeScreen/subjectList/itemPrefab", new[] { typeof(Fenremex.App.StudentHome.SubjectItemPanel) } },
			{ "StudentHomeScreen/featuredList/itemPrefab", new[] { typeof(Fenremex.App.Mission.MissionItem), typeof(LayoutElement), typeof(MissionItemLayout) } },
			{ "StudentWorkflow.trainerCategoryList", new[] { typeof(Fenremex.App.Mission.CategoryListScreen) } },
			{ "CategoryListScreen/MissionItemsListBuilder/itemPrefab", new[] { typeof(Fenremex.App.Mission.CategoryItem) } },
			{ "StudentWorkflow.missionTrainerList", new[] { typeof(CategoryList), typeof(Fenremex.App.Mission.CategoryListScreen) } },
			{ "CategoryList/MissionItemsListBuilder/itemPrefab", new[] { typeof(Fenremex.App.Mission.CategoryItem) } },
			{ "StudentWorkflow.missionItemList", new[] { typeof(Fenremex.App.Mission.MissionsListScreen) } },
			{ "MissionsListScreen/MissionItemsListBuilder/itemPrefab", new[] { typeof(Fenremex.App.Mission.MissionItem), typeof(MissionItemLayout) } },
			{ "StudentWorkflow.missionStartScreen", new[] { typeof(Fenremex.App.Mission.MissionStartScreen) } },
			{ "StudentWorkflow.missionLockedScreen", new[] { typeof(MissionLockedScreen) } },
			{ "StudentWorkflow.profileScreen", new[] { typeof(Fenremex.App.ProfileChild.ProfileChildScreen), typeof(Fenremex.App.ProfileChild.GradeSelectionController) } },
			{ "StudentWorkflow.debugScreen", new[] { typeof(Fenremex.App.DeviceDebugger.DebuggerDeviceScreen), typeof(OnDeviceDebuggerScreen), typeof(DebuggerScreenLayout) } },
			// missions
			{ "StudentWorkflow.missionPlayer", new[] { typeof(Fenremex.App.Mission.MissionPlayer), typeof(Fenremex.App.Mission.FreezeGun) } },
			{ "MissionPlayer/missionHeader", new[] { typeof(MissionHeaderLayout) } },
			{ "QuestionScreensWorkflow.endScreen", new[] { typeof(Fenremex.App.Mission.MissionEndscreenManager) } },
			{ "MissionEndscreenManager/cloudVink", new[] { typeof(AnimationEvents) } },
			{ "MissionEndscreenManager/xpShield", new[] { typeof(AnimationEvents) } },
			{ "MissionEndscreenManager/coins", new[] { typeof(Fenremex.App.Mission.UpdateScoreAnimatedHelper), typeof(AnimationEvents), typeof(EndscreenCoinsLayout) } },
			{ "MissionEndscreenManager/nextMission/nextMissionButton", new[] { typeof(MissionItemLayout) } },
			{ "QuestionScreensWorkflow.didYouKnowScreen", new[] { typeof(Fenremex.App.DidYouKnow.DidYouKnowSlideContainer), typeof(AnimationEvents) } },
			{ "QuestionScreensWorkflow.flyingCoinsScreen", new[] { typeof(Fenremex.App.Mission.CoinPanel) } },
			{ "QuestionScreensWorkflow.levelUpScreen", new[] { typeof(Fenremex.App.LevelUp.LevelUpContainer) } },
			{ "LevelUpContainer/levelUpXP", new[] { typeof(AnimationEvents) } },
			// question screens
			{ "FenremexText.RegularTextPrefab", new[] { typeof(Text) } },
			{ "FenremexText.BoldTextPrefab", new[] { typeof(Text), typeof(TextWordLayout) } },
			{ "FenremexText.NotBoldTextPrefab", new[] { typeof(Text), typeof(TextWordLayout) } },
			{ "QuestionScreensWorkflow.defaultQuestionScreen", new[] { typeof(Fenremex.App.Mission.DefaultQuestionScreen) } },
			{ "QuestionScreensWorkflow.calculatorQuestionScreen", new[] { typeof(Fenremex.App.Calculator.AdaptiveMathCalculatorScreen), typeof(Fenremex.App.Calculator.ButtonsController) } },
			{ "AdaptiveMathCalculatorScreen/answer/standard_input", new[] { typeof(Fenremex.App.Calculator.StandardAnswerInputController) } },
			{ "AdaptiveMathCalculatorScreen/answer/division_input", new[] { typeof(Fenremex.App.Calculator.DivisionAnswerInputController), typeof(DivisionAnswerInputLayout) } },
			{ "AdaptiveMathCalculatorScreen/answer/remainder_input", new[] { typeof(Fenremex.App.Calculator.RemainderAnswerInputController) } },
			{ "AdaptiveMathCalculatorScreen/question/question_field_standard", new[] { typeof(Fenremex.App.Calculator.StandardQuestionFieldController) } },
			{ "AdaptiveMathCalculatorScreen/question/question_field_division", new[] { typeof(Fenremex.App.Calculator.DivisionQuestionFieldController) } },
			{ "QuestionScreensWorkflow.basicImageAnswerQuestionScreen", new[] { typeof(Fenremex.App.QuestionType_Basic.BasicImageAnswerQuestionScreen) } },
			{ "BasicImageAnswerQuestionScreen/Image", new[] { typeof(Fenremex.App.Question.QuestionImage) } },
			{ "BasicImageAnswerQuestionScreen/imageAnswer", new[] { typeof(Fenremex.App.QuestionType_Choice.ImageQuestionPanelTweaker) } },
			{ "BasicImageAnswerQuestionScreen/imageAnswer/answersBuilder/itemPrefab", new[] { typeof(Fenremex.App.QuestionType_Choice.ChoiceAnswer) } },
			{ "BasicImageAnswerQuestionScreen/imageAnswer/answersBuilder/itemPrefab/content", new[] { typeof(Fenremex.App.QuestionType_Choice.ImageAnswerButton) } },
			{ "BasicImageAnswerQuestionScreen/imageAnswerWithoutAudio", new[] { typeof(Fenremex.App.QuestionType_Choice.ImageQuestionPanelTweaker) } },
			{ "BasicImageAnswerQuestionScreen/imageAnswerWithoutAudio/answersBuilder/itemPrefab", new[] { typeof(Fenremex.App.QuestionType_Choice.ChoiceAnswer) } },
			{ "BasicImageAnswerQuestionScreen/imageAnswerWithoutAudio/answersBuilder/itemPrefab/content", new[] { typeof(Fenremex.App.QuestionType_Choice.ImageAnswerButton) } },
			{ "QuestionScreensWorkflow.basicTextAnswerQuestionScreen", new[] { typeof(Fenremex.App.QuestionType_Basic.BasicTextAnswerQuestionScreen) } },
			{ "BasicTextAnswerQuestionScreen/textAnswers", new[] { typeof(Fenremex.App.QuestionType_Choice.TextQuestionPanelTweaker) } },
			{ "BasicTextAnswerQuestionScreen/Image", new[] { typeof(Fenremex.App.Question.QuestionImage) } },
			{ "BasicTextAnswerQuestionScreen/textAnswers/answersBuilder/itemPrefab", new[] { typeof(Fenremex.App.QuestionType_Choice.ChoiceAnswer) } },
			{ "BasicTextAnswerQuestionScreen/textAnswers/answersBuilder/itemPrefab/content", new[] { typeof(Fenremex.App.QuestionType_Choice.TextAnswerButton) } },
			{ "QuestionScreensWorkflow.dragnDropQuestionScreen", new[] { typeof(Fenremex.App.QuestionType_DragnDrop.DragnDropQuestionManager) } },
			{ "DragItem.dropped", Type.EmptyTypes },
			{ "DragItem.lastDropped", Type.EmptyTypes },
			{ "DropItem.draggable", Type.EmptyTypes },
			{ "DragnDropQuestionManager/dragManager/dragSlots/itemPrefab", new[] { typeof(Fenremex.App.QuestionType_DragnDrop.DragSlot) } },
			{ "DragnDropQuestionManager/dragManager/dragSlots/itemPrefab/dragItem", new[] { typeof(Fenremex.App.QuestionType_DragnDrop.QuestionMediaDragItem) } },
			{ "DragnDropQuestionManager/dropManager/dropItems/itemPrefab", new[] { typeof(Fenremex.App.QuestionType_DragnDrop.DropItem), typeof(Fenremex.App.QuestionType_DragnDrop.QuestionMediaDropItem) } },
			{ "QuestionScreensWorkflow.fillInBlanksScreen", new[] { typeof(Fenremex.App.QuestionType_FillInBlanks.FillInBlanksQuestionManager) } },
			{ "FillInBlanksQuestionManager/ImageContainer", new[] { typeof(Fenremex.App.Question.QuestionImage) } },
			{ "FillInBlanksQuestionManager/DragContainer/DragSlotBuilder/itemPrefab", new[] { typeof(Fenremex.App.QuestionType_DragnDrop.DragSlot), typeof(LayoutElement), typeof(HorizontalLayoutGroup), typeof(Image) } },
			{ "FillInBlanksQuestionManager/DragContainer/DragSlotBuilder/itemPrefab/dragItem", new[] { typeof(Fenremex.App.QuestionType_FillInBlanks.FillInBlanksDragItemDelegate), typeof(LayoutElement) } },
			{ "FillInBlanksQuestionManager/DropContainer/DropItemsBuilder/itemPrefab", new[] { typeof(Fenremex.App.QuestionType_DragnDrop.DropItem), typeof(Fenremex.App.QuestionType_FillInBlanks.FillInBlanksDropItemDelegate), typeof(LayoutElement), typeof(HorizontalLayoutGroup) } },
			{ "QuestionScreensWorkflow.highlightScreen", new[] { typeof(Fenremex.App.QuestionType_Highlight.HighlightQuestionManager) } },
			{ "HighlightQuestionManager/ImageContainer", new[] { typeof(Fenremex.App.Question.QuestionImage) } },
			{ "HighlightQuestionManager/AnswerContainer/AnswerItemsBuilder/itemPrefab", new[] { typeof(Fenremex.App.QuestionType_Highlight.HighlightAnswerItem) } },
			{ "HighlightQuestionManager/PensContainer/PensBuilder/itemPrefab", new[] { typeof(Fenremex.App.QuestionType_Highlight.HighlightPen) } },
			{ "QuestionScreensWorkflow.memoryScreen", new[] { typeof(Fenremex.App.QuestionType_Memory.MemoryQuestionManager), typeof(Fenremex.App.QuestionType_Choice.ImageQuestionPanelTweaker), typeof(MemoryAnimationEvents) } },
			{ "MemoryQuestionManager/CardListBuilder/itemPrefab", new[] { typeof(Fenremex.App.QuestionType_Memory.MemoryItem) } },
			{ "MemoryQuestionManager/animationGuideLeft/0", new[] { typeof(Fenremex.App.QuestionType_Memory.MemoryCardHolder) } },
			{ "MemoryQuestionManager/animationGuideLeft/1", new[] { typeof(Fenremex.App.QuestionType_Memory.MemoryCardHolder) } },
			{ "MemoryQuestionManager/animationGuideLeft/2", new[] { typeof(Fenremex.App.QuestionType_Memory.MemoryCardHolder) } },
			{ "MemoryQuestionManager/animationGuideLeft/3", new[] { typeof(Fenremex.App.QuestionType_Memory.MemoryCardHolder) } },
			{ "MemoryQuestionManager/animationGuideRight/0", new[] { typeof(Fenremex.App.QuestionType_Memory.MemoryCardHolder) } },
			{ "MemoryQuestionManager/animationGuideRight/1", new[] { typeof(Fenremex.App.QuestionType_Memory.MemoryCardHolder) } },
			{ "MemoryQuestionManager/animationGuideRight/2", new[] { typeof(Fenremex.App.QuestionType_Memory.MemoryCardHolder) } },
			{ "MemoryQuestionManager/animationGuideRight/3", new[] { typeof(Fenremex.App.QuestionType_Memory.MemoryCardHolder) } },
			{ "QuestionScreensWorkflow.puzzleScreen", new[] { typeof(Fenremex.App.QuestionType_Puzzle.PuzzleQuestionScreen) } },
			{ "PuzzleGame.PuzzleHighLightHook", new[] { typeof(Animator) } },
			{ "QuestionScreensWorkflow.coloringPictureScreen", new[] { typeof(Fenremex.App.QuestionType_ColoringPicture.ColoringPictureQuestionScreen) } },
			{ "ColoringPictureQuestionScreen/ColoringGame", new[] { typeof(ColoringGameLayout) } },
			{ "ColoringPictureQuestionScreen/ColorCarousel/colorList/itemPrefab", new[] { typeof(Fenremex.App.QuestionType_ColoringPicture.ColorButton) } },
			{ "QuestionScreensWorkflow.bubblePopperScreen", new[] { typeof(Fenremex.App.QuestionType_ExtremeMultiSelect.BubblePopperQuestionManager), typeof(Fenremex.App.QuestionType_Choice.ImageQuestionPanelTweaker) } },
			{ "BubblePopperQuestionManager.bubblePrefab", new[] { typeof(Fenremex.App.QuestionType_ExtremeMultiSelect.Bubble), typeof(Rigidbody2D), typeof(BoxCollider2D) } },
			{ "QuestionScreensWorkflow.videoshowScreen", new[] { typeof(Fenremex.App.QuestionType_Videoshow.VideoShowQuestion) } },
			// shops
			{ "StudentWorkflow.goodieShopScreen", new[] { typeof(ShopScreenLayout), typeof(Fenremex.App.AvatarShop.ShopScreen) } },
			{ "ShopScreenLayout/avatarGrid/avatarListBuilder/itemPrefab", new[] { typeof(Fenremex.App.AvatarShop.AvatarItemComponent.AvatarItem) } },
			{ "ShopScreenLayout/goodieGrid/goodieListBuilder/itemPrefab", new[] { typeof(Fenremex.App.GoodieShop.GoodieShopItem) } },
			{ "ShopScreenLayout/buyDialoguePopup", new[] { typeof(AvatarBuyDialoguePopupLayout) } },
			{ "StudentWorkflow.avatarChangeScreen", new[] { typeof(Fenremex.App.AvatarShop.ChangeAvatarScreen) } },
			{ "ChangeAvatarScreen/avatarGrid/avatarListBuilder/itemPrefab", new[] { typeof(Fenremex.App.AvatarShop.AvatarItemComponent.AvatarItem) } },
			// parent side
			{ "AppWorkflowManager.guestWorkflowBuilder", new[] { typeof(IAPWorkflow) } },
			{ "IAPWorkflow.signupScreen", new[] { typeof(SignupScreen) } },
			{ "SignupScreen/GradeDropDownHolder/captionTextParent/Label", new[] { typeof(Text) } },
			{ "SignupScreen/Explanation", new[] { typeof(Text) } },
			{ "IAPWorkflow.buyChildSubscriptionScreen", new[] { typeof(BuyChildSubscription) } },
			{ "ParentWorkflow.parentHomeScreen", new[] { typeof(ParentHomeScreen), typeof(Fenremex.App.ParentHome.Reporting.ParentHomeWeeklyReport), typeof(Fenremex.App.ParentHome.UIManagers.ParentHomeSplashBattleButton), typeof(ParentHomeLayout) } },
			{ "ParentHomeScreen/childrenWeeklyReportListBuilder/itemPrefab", new[] { typeof(Fenremex.App.SplashBattle.ParentHomeChildItem) } },
			{ "ParentWorkflow.childReportScreen", new[] { typeof(Fenremex.App.ParentHome.Reporting.ChildReportScreen), typeof(Fenremex.App.ParentHome.Reporting.ChildReportSections), typeof(Fenremex.App.ParentHome.Reporting.ChildReportWeekSelector) } },
			{ "ChildReportScreen/SubjectsGo", new[] { typeof(Fenremex.App.ParentHome.Reporting.ChildReportSubjects) } },
			{ "ChildReportScreen/SubjectsGo/childReportSubjects/itemPrefab", new[] { typeof(Fenremex.App.ParentHome.Reporting.ChildReportSubjectItem) } },
			{ "ChildReportScreen/NoSubjectsGo", new[] { typeof(Fenremex.App.ParentHome.Reporting.ChildReportNoSubjects) } },
			{ "ChildReportScreen/NoSubjectsGo/setGoalOnWeb", new[] { typeof(LabelButton), typeof(TextData) } },
			{ "ParentWorkflow.splashBattleHomeScreen", new[] { typeof(SplashBattleGameHomeScreen) } },
			{ "SplashBattleGameHomeScreen/opponents", new[] { typeof(Fenremex.App.SplashBattle.BattleStatusList) } },
			{ "SplashBattleGameHomeScreen/opponents/BattleItemsCategories/itemPrefab", new[] { typeof(Fenremex.App.SplashBattle.BattleItemCategoryList) } },
			{ "SplashBattleGameHomeScreen/opponents/BattleItemsCategories/itemPrefab/BattleItems/itemPrefab", new[] { typeof(Fenremex.App.SplashBattle.BattleItem) } },
			{ "SplashBattleGameHomeScreen.battleConfirmPopupScreen", new[] { typeof(Fenremex.App.SplashBattle.BattleConfirmPopup) } },
			{ "SplashBattleGameHomeScreen.moreInfoPopupScreen", new[] { typeof(Fenremex.App.SplashBattle.MoreInfoPopup) } },
			{ "ParentWorkflow.accountOverviewScreen", new[] { typeof(ParentAccountScreen) } },
			{ "ParentAccountScreen/AccountTiles/itemPrefab", new[] { typeof(AccountTile), typeof(AccountTileLayout) } },
			{ "ParentWorkflow.renewChildSubscriptionScreen", new[] { typeof(RenewChildSubscription), typeof(ChildAccountRenewedTransition) } },
			{ "ChildAccountRenewedTransition.renewChildSubscriptionScreen", new[] { typeof(RenewChildSubscription) } },
			// notifications
			// battles
			{ "StudentWorkflow.roomsListScreen", new[] { typeof(Fenremex.App.LiveBattle.RoomsListScreen) } },
			{ "RoomsListScreen/Rooms/itemPrefab", new[] { typeof(Fenremex.App.LiveBattle.LiveBattleRoomItem) } },
			{ "RoomsListScreen.moreInfoPopupScreen", new[] { typeof(Fenremex.App.SplashBattle.MoreInfoPopup) } },
			{ "StudentWorkflow.liveBattleScreen", new[] { typeof(Fenremex.App.LiveBattle.LiveBattleMissionPlayer) } },
			{ "LiveBattleMissionPlayer.roomScreen", new[] { typeof(Fenremex.App.LiveBattle.RoomScreen), typeof(RoomScreenLayout) } },
			{ "RoomScreen/PlayersList/itemPrefab", new[] { typeof(Fenremex.App.LiveBattle.LiveBattlePlayer), typeof(LiveBattlePlayerLayout), typeof(AnimationEvents) } },
			{ "RoomScreen/PlayersList/itemPrefab/item/coinDetailContainer", new[] { typeof(Animator) } },
			{ "RoomScreen/PlayersList/itemPrefab/item/xpDetailContainer", new[] { typeof(Animator) } },
			{ "RoomScreen/slotsList/itemPrefab", new[] { typeof(LayoutElement) } },
			{ "LiveBattleMissionPlayer.countdownScreen", new[] { typeof(Fenremex.App.LiveBattle.LiveBattle_CountDown) } },
			{ "LiveBattleMissionPlayer.liveBattleQuestionScreen", new[] { typeof(Fenremex.App.LiveBattle.LiveBattleQuestionScreen) } },
			{ "LiveBattleQuestionScreen.questionScreensScreenBuilder", new[] { typeof(Fenremex.App.Mission.QuestionScreensWorkflow) } },
			{ "StudentWorkflow.splashBattleStatusScreen", new[] { typeof(Fenremex.App.SplashBattle.StudentOpponentsScreen) } },
			{ "StudentOpponentsScreen/opponents", new[] { typeof(Fenremex.App.SplashBattle.BattleStatusList) } },
			{ "StudentOpponentsScreen/opponents/BattleItemsCategories/itemPrefab", new[] { typeof(Fenremex.App.SplashBattle.BattleItemCategoryList), typeof(BattleItemCategoryLayout) } },
			{ "StudentOpponentsScreen.popupScreen", new[] { typeof(Fenremex.App.SplashBattle.BattleConfirmPopup) } },
			{ "StudentWorkflow.splashBattleScreen", new[] { typeof(Fenremex.App.Mission.SplashBattleMissionPlayer) } },
			{ "SplashBattleMissionPlayer/missionHeader", new[] { typeof(SplashBattleHeaderLayout) } },
			{ "SplashBattleMissionPlayer/missionHeader/homePanel/answeredList/itemPrefab", new[] { typeof(Fenremex.App.SplashBattle.AnsweredStatus) } },
			{ "SplashBattleMissionPlayer/missionHeader/awayPanel/answeredList/itemPrefab", new[] { typeof(Fenremex.App.SplashBattle.AnsweredStatus) } },
			{ "SplashBattleMissionPlayer.expiredPopup", new[] { typeof(Fenremex.App.SplashBattle.BattleExpiredPopup) } },
			{ "QuestionScreensWorkflow.halftimeScreen", new[] { typeof(Fenremex.App.SplashBattle.BattleHalfTimeScreenProxy) } },
			{ "QuestionScreensWorkflow.endBattleScreen", new[] { typeof(Fenremex.App.SplashBattle.BattleEndScreen) } },
			{ "BattleEndScreen/animationLayer/QLosingAnimator", new[] { typeof(Fenremex.App.SplashBattle.LosingQAnimatorEvents), typeof(AnimationEvents) } },
			{ "StudentWorkflow.splashBattleResultScreen", new[] { typeof(Fenremex.App.SplashBattle.BattleResultScreen) } },
			{ "BattleResultScreen/missionHeader", new[] { typeof(SplashBattleHeaderLayout) } },
			{ "BattleResultScreen/endScreen/animationLayer/QLosingAnimator", new[] { typeof(Fenremex.App.SplashBattle.LosingQAnimatorEvents), typeof(AnimationEvents) } },
			{ "BattleResultScreen/missionHeader/homePanel/answeredList/itemPrefab", new[] { typeof(Fenremex.App.SplashBattle.AnsweredStatus) } },
			{ "BattleResultScreen/missionHeader/awayPanel/answeredList/itemPrefab", new[] { typeof(Fenremex.App.SplashBattle.AnsweredStatus) } },
			// minigames
			{ "QuestionScreensWorkflow.catapultScreen", new[] { typeof(Fenremex.App.Catapult.CatapultProxyScreen) } },
			{ "QuestionScreensWorkflow.laneSwitcherScreen", new[] { typeof(ThreeWayQProxyScreen), typeof(LaneSwitcherScreenLayout) } },
		};

		/// <summary>
		/// Modules in the order their providers are needed; the workflow manager comes last.
		/// </summary>
		public static readonly Type[] StartupModules = {
			typeof(i18nModule),
			typeof(UserModule),
			typeof(ScreenHUD_UI),
			typeof(NetworkModule),
			typeof(IAPModule),
			typeof(Fenremex.App.WSS.WebSocketClient),
			typeof(Fenremex.App.NotificationMessage.NotificationMessageModule),
			typeof(Fenremex.App.PushNotifications.PushNotificationManager),
			typeof(Fenremex.App.FenremexAppsFlyer.AppsFlyerManager),
			typeof(ImageZoomHolder),
			typeof(Skins),
			typeof(AppWorkflowManager),
		};

		/// <summary>
		/// Each call builds a fresh scene root with its own BootstrapTheApp, cameras and canvases,
		/// while the registry writes at its start just overwrite the same keys again. Program.Main
		/// calls this once and discards the returned component.
		/// </summary>
		public static BootstrapTheApp Build() {
			// Copies every screen-root entry into Placeholder.Roots with the indexer, so a key
			// already there is replaced rather than raising as Add would. An entry such as
			// "DragItem.dropped" is copied with its empty type array like any other. The table is
			// filled before any Placeholder.Make call in this method, so the module prefabs and
			// the games bridge below are made after it is in place.
			foreach (KeyValuePair<string, Type[]> root in ScreenRoots) Placeholder.Roots[root.Key] = root.Value;
			// Keyed by the asset type, so a later write for the same type replaces this one; like
			// the roots, it is registered before any placeholder below is made.
			Placeholder.Assets[typeof(Fenremex.App.SplashBattle.BattleItemStatusSet)] = BattleStatuses.Set;
			// Runs before the scene root exists, so the clips are registered before this method
			// creates any component.
			AnimationClips.Register();

			// Everything is made under an inactive scene root, as a loading scene is, so nothing
			// wakes before BootstrapTheApp, which is first.
			GameObject scene = new GameObject("Scene");
			// Switched off before any child is added: a component added to an object whose parent
			// is inactive gets no Awake until the parent is activated. That is what lets the
			// fields set on BootstrapTheApp over the next lines be in place when it wakes; adding
			// it while the root was active would run its Awake at once with every field still
			// unset.
			scene.SetActive(false);
			GameObject appObject = new GameObject("TheApp");
			// Passing false keeps the default local transform; as the root's first child, TheApp
			// comes before the games bridge and the two scene objects in the hierarchy.
			appObject.transform.SetParent(scene.transform, false);
			BootstrapTheApp app = appObject.AddComponent<BootstrapTheApp>();
			// Stuff makes its camera and canvas as top-level objects, not under the inactive root,
			// so those engine components are live at once; only the root's children wait for
			// activation. The three calls create the layers in the order Background, Animation,
			// Main.
			app.backgroundStuff = Stuff("Background");
			app.animationStuff = Stuff("Animation");
			app.mainStuff = Stuff("Main");
			// Only the main set's camera carries this tag, which makes it the camera Camera.main
			// returns; its object is also named MainCamera by Stuff, but the name alone would not
			// do that.
			app.mainStuff.camera.tag = "MainCamera";
			// Both targets are added after Stuff made MainTarget, so the main canvas holds
			// MainTarget, StartupTarget and HUDTarget in that sibling order. UI children draw in
			// hierarchy order, so whatever sits under HUDTarget draws over the other two targets
			// of this canvas.
			app.startupTarget = Target(app.mainStuff.canvas, "StartupTarget");
			app.HUD_Target = Target(app.mainStuff.canvas, "HUDTarget");
			// The set is made at run time with an empty list, then filled with one entry for each
			// type in StartupModules order, so that order, with AppWorkflowManager last, is the
			// order the set holds them in.
			app.startupModules = ScriptableObject.CreateInstance<ModuleModelSet>();
			app.startupModules.dataSet = new List<ModuleModel>();
			foreach (Type module in StartupModules) {
				// Each entry takes the type's short Name, for example "Skins" for
				// Fenremex.Start.Skins, and is enabled; its prefab is a placeholder made from the
				// type itself.
				app.startupModules.dataSet.Add(new ModuleModel { name = module.Name, enabled = true, prefab = Placeholder.Make(module) });
			}

			// The placeholder is only the template: Instantiate makes the copy under the scene
			// root with its local values kept, and GetComponent on that copy gives the bridge the
			// app holds. Since the root is still inactive, the copy's components wait to wake
			// until the root is switched on.
			app.gamesBridge = UnityEngine.Object.Instantiate(Placeholder.Make<GamesManager>(), scene.transform, false).GetComponent<GamesManager>();
			// Given the live copy rather than the template, and called while the root is still
			// inactive, before the bridge wakes.
			MinigameScenes.Register(app.gamesBridge);

			// Both scene objects go under the inactive root after TheApp and the games bridge, so
			// their components also wake only at activation.
			SceneObject(scene, "NativeMessageListener", typeof(Fenremex.App.PushNotifications.NativeMessageListener));
			// SceneObject adds the types in the order listed, so the EventSystem is on the object
			// before SensitivityAdjuster is added next to it.
			SceneObject(scene, "EventSystem", typeof(UnityEngine.EventSystems.EventSystem), typeof(Fenremex.App.Arcade.SensitivityAdjuster));

			// Activating the root wakes every component that was deferred above, each with its
			// fields already assigned; nothing else in this method runs after it.
			scene.SetActive(true);
			// Program.Main ignores this value; the app object also stays reachable under the scene
			// root.
			return app;
		}

		/// <summary>
		/// Makes one named object under the given root and adds each listed type in turn; with no
		/// types it leaves a bare object. Build passes the root while it is still inactive, so the
		/// components added here wait for activation.
		/// </summary>
		private static void SceneObject(GameObject scene, string name, params Type[] components) {
			GameObject sceneObject = new GameObject(name);
			sceneObject.transform.SetParent(scene.transform, false);
			foreach (Type component in components) sceneObject.AddComponent(component);
		}

		/// <summary>
		/// Builds one layer's camera, canvas and target. The camera and the canvas are separate
		/// top-level objects, and the canvas is not given the camera here. For name "Main" this
		/// yields objects named MainCamera, MainCanvas and MainTarget, the target being the
		/// canvas's first child.
		/// </summary>
		private static BootstrapTheApp.TheStuff Stuff(string name) {
			BootstrapTheApp.TheStuff stuff = new BootstrapTheApp.TheStuff();
			stuff.camera = new GameObject(name + "Camera").AddComponent<Camera>();
			GameObject canvas = new GameObject(name + "Canvas");
			// The RectTransform is added before the Canvas so sizeDelta can be set on it. Its size
			// is the screen size read once at this point, for example 1920 by 1080 on such a
			// screen, and nothing in this code updates it later.
			canvas.AddComponent<RectTransform>().sizeDelta = new Vector2(UnityEngine.Screen.width, UnityEngine.Screen.height);
			stuff.canvas = canvas.AddComponent<Canvas>();
			stuff.canvasScaler = canvas.AddComponent<CanvasScaler>();
			// Made last, once the canvas exists, so each layer's own target is the first child of
			// its canvas; any targets added later for the main layer come after it.
			stuff.target = Target(stuff.canvas, name + "Target");
			return stuff;
		}

		/// <summary>
		/// Makes an empty object with a RectTransform and puts it under the canvas as its last
		/// child at that moment. Passing false keeps the new object's default local position,
		/// rotation and scale rather than adjusting them to hold a world pose.
		/// </summary>
		private static RectTransform Target(Canvas canvas, string name) {
			GameObject target = new GameObject(name);
			RectTransform rect = target.AddComponent<RectTransform>();
			rect.SetParent(canvas.transform, false);
			return rect;
		}
	}
}
