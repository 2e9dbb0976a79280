/*
 * Exercises the backup plug-in in xUnit against the stub console side: a ConsolePlatform that
 * writes each Debug line into a StringWriter, and a MaintenanceDomainModel that supplies the
 * password "my secret" and records SettingCompleted. The helpers build on each other in the
 * console's order: Initialize sets the platform and runs both initialise steps, CreateItem takes
 * the single instance, creates the item and attaches the domain model, and OpenItem picks the
 * first MODE_2/TYPE_2 small level and opens it. The aliases keep apart the two SettingMode and
 * LayoutType enums, which share names and values, and the Core.SettingMode definition class.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using ConsoleStubs;
using Dradevio.Consoles.Domains.Datas.SystemConfigDomain;
using Dradevio.Consoles.Domains.Extenders.BackupDomainExtender.Model;
using Dradevio.Consoles.Domains.Interfaces.MaintenanceDomain;
using Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain;
using Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.Core;
using Dradevio.Platform.CommonResources.PluginBases;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Infos;
using Dradevio.Platform.Frameworks.Interfaces;
using Xunit;
using DataLayout = Dradevio.Consoles.Domains.Datas.SystemConfigDomain.LayoutType;
using DataMode = Dradevio.Consoles.Domains.Datas.SystemConfigDomain.SettingMode;
using Definition = Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.Core.SettingMode;
using ItemLayout = Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.LayoutType;
using ItemMode = Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.SettingMode;
using Plugin = Dradevio.Consoles.Domains.Extenders.BackupDomainExtender.BackupDomainExtender;

namespace BackupDomainExtender.Tests
{
    // One class, so its tests never run at once: the plug-in keeps its platform in a static, and
    // some tests put another ItemInfoList.xml beside the plug-in for a while.
    public class BackupDomainExtenderTests
    {
        /// <summary>
        /// xUnit builds a new instance of the class for each test, so each test's log and domain
        /// model start empty; the log test can therefore compare the whole text, while the
        /// edit-message test matches only the end, after the Initialize lines.
        /// </summary>
        private readonly StringWriter _log = new StringWriter();
        private readonly MaintenanceDomainModel _domainModel = new MaintenanceDomainModel("my secret");

        /// <summary>
        /// The platform goes in before Initialize, whose Start and End lines the log test expects
        /// to find in _log. The results of both steps are not checked.
        /// </summary>
        private Plugin Initialize()
        {
            Plugin plugin = new Plugin();
            plugin.SetPlatform(new ConsolePlatform(_log));
            plugin.Initialize();
            plugin.InitializeEnd();
            return plugin;
        }

        /// <summary>
        /// Single throws unless exactly one instance is reported, and the cast fails unless the
        /// extender is an IMaintenanceItem. Later tests read the password and completion report
        /// from this attached _domainModel.
        /// </summary>
        private IMaintenanceItem CreateItem()
        {
            Plugin plugin = Initialize();
            DomainExtenderInstanceInfo instance = plugin.GetDomainExtenderInstanceInfo(_domainModel, new DomainExtenderOption()).Single();
            IMaintenanceItem item = (IMaintenanceItem)plugin.GetDomainExtender(instance, _domainModel);
            item.AttachDomainModel(_domainModel);
            return item;
        }

        /// <summary>
        /// Uses the shipped ItemInfoList.xml. The view from GetItemView is dropped; what is
        /// returned is the view model found on that small level afterwards.
        /// </summary>
        private IItemViewModel OpenItem()
        {
            IMaintenanceItem item = CreateItem();
            SmallLevel small = Smalls(item.GetItemInfo(ItemMode.MODE_2, ItemLayout.TYPE_2)).First();
            item.GetItemView(small);
            return small.RelativeItemViewModel;
        }

        /// <summary>
        /// The item is created while the plug-in's folder holds a file with only the given
        /// definitions, wrapped in ItemInfo and SettingModeList; the shipped text is written back
        /// in finally, even if creation throws. With no arguments the list is empty.
        /// </summary>
        private IMaintenanceItem CreateItem(params string[] definitions)
        {
            string path = Path.Combine(Path.GetDirectoryName(typeof(Plugin).Assembly.Location), "ItemInfoList.xml");
            string shipped = File.ReadAllText(path);
            File.WriteAllText(path, "<ItemInfo><SettingModeList>" + string.Concat(definitions) + "</SettingModeList></ItemInfo>");
            try
            {
                return CreateItem();
            }
            finally
            {
                File.WriteAllText(path, shipped);
            }
        }

        /// <summary>
        /// One definition with a single large, middle and small level; the outer Type element is
        /// the Layout, the inner one its LayoutType name. IDs stay strings here: ("MODE_1",
        /// "TYPE_2", "0x01", "0x01", "0x02") gives one small level whose SmallLevelID is "0x02".
        /// </summary>
        private static string DefinitionXml(string mode, string type, string large, string middle, string small)
        {
            return $"<SettingMode><Mode>{mode}</Mode><Type><Type>{type}</Type><ListLargeLevel><LargeLevel><LargeLevelID>{large}</LargeLevelID>"
                + $"<MidLevelList><MidLevel><MiddleLevelID>{middle}</MiddleLevelID><SmallLevelList><SmallLevel><SmallLevelID>{small}</SmallLevelID>"
                + "</SmallLevel></SmallLevelList></MidLevel></MidLevelList></LargeLevel></ListLargeLevel></Type></SettingMode>";
        }

        /// <summary>
        /// Keeps file order, so three one-level definitions give three small levels.
        /// </summary>
        private static IEnumerable<SmallLevel> Smalls(IEnumerable<Definition> definitions)
        {
            return definitions.SelectMany(d => d.Type.ListLargeLevel).SelectMany(l => l.MidLevelList).SelectMany(m => m.SmallLevelList);
        }

        /// <summary>
        /// Needs no Initialize: the plug-in answers for both creator interfaces with itself and
        /// gives null for IDomainModel.
        /// </summary>
        [Fact]
        public void QueryInterfaceGivesThePluginAsItsCreatorsOnly()
        {
            Plugin plugin = new Plugin();
            IPluginCreator creator = ((IQuery)plugin).QueryInterface<IPluginCreator>();

            Assert.Same(plugin, creator);
            Assert.Same(plugin, ((IQuery)plugin).QueryInterface<IDomainExtenderCreator>());
            Assert.Null(((IQuery)plugin).QueryInterface<IDomainModel>());
            Assert.Equal(new[] { "DRADEVIO", "BackupDomainExtender", "BackupDomainExtender", "1.0.0.0" },
                new[] { creator.GetAutherName(), creator.GetDescription(), creator.GetOfficialName(), creator.GetVersion() });
        }

        [Fact]
        public void InitializeLogsThroughTheConsolePlatform()
        {
            Initialize();

            // Each Debug call becomes one WriteLine, so the log must hold exactly these two lines
            // in this order.
            Assert.Equal("Backup:Initialize:Start\nBackup:Initialize:End\n", _log.ToString());
        }

        [Fact]
        public void FeatureAndInstanceInfoDescribeOneMaintenanceItem()
        {
            Plugin plugin = Initialize();

            DomainExtenderFeatureInfo feature = plugin.GetDomainExtenderFeatureInfo().Single();
            DomainExtenderInstanceInfo instance = plugin.GetDomainExtenderInstanceInfo(_domainModel, new DomainExtenderOption()).Single();

            Assert.Equal("MaintenanceDomain", feature.DomainExtenderSupportedInfo.DomainName);
            Assert.Equal(new[] { typeof(IMaintenanceDomainMessageManageInterface) }, feature.DomainExtenderSupportedInfo.RequireDomainInterface);
            Assert.Equal(typeof(IMaintenanceItem), feature.DomainExtenderSupportedInfo.SupplyInterface);
            Assert.Equal(("BackupDomainExtender", 0), (instance.Name, instance.Index));
        }

        [Fact]
        public void CreatedItemPreparesTheShippedDefinition()
        {
            // The shipped file must give exactly one MODE_2/TYPE_2 small level, marked Send with
            // select small-level ID 1.
            SmallLevel small = Smalls(CreateItem().GetItemInfo(ItemMode.MODE_2, ItemLayout.TYPE_2)).Single();

            Assert.Equal(SendAlternativeRequest.Send, small.SendAlternateRequest);
            Assert.Equal(1u, small.AlternateRequestData.SelectLevelID.SmallLevel);
        }

        [Fact]
        public void OnlyMode2Type2DefinitionsGetRequestDataFromTheirHexIds()
        {
            // Only the first definition is MODE_2/TYPE_2. Its hex IDs read as numbers: 0x1A is
            // 1×16+10 = 26, 0x2B is 43 and 0x3C is 60; the target ID takes the large ID with
            // middle 0, the select ID all three.
            IMaintenanceItem item = CreateItem(
                DefinitionXml("MODE_2", "TYPE_2", "0x1A", "0x2B", "0x3C"),
                DefinitionXml("MODE_1", "TYPE_2", "0x01", "0x01", "0x01"),
                DefinitionXml("MODE_2", "TYPE_1", "0x01", "0x01", "0x01"));

            ISettingRequestData data = Smalls(item.GetItemInfo(ItemMode.MODE_2, ItemLayout.TYPE_2)).Single().AlternateRequestData;
            Assert.Equal((DataMode.MODE_2, DataLayout.TYPE_2, 2, SelectLevel.SMALL),
                (data.SettingMode, data.LayoutType, data.TargetLevel, data.SelectLevel));
            Assert.Equal((26u, 0u), (data.TargetLevelID.LargeLevel, data.TargetLevelID.MiddleLevel));
            Assert.Equal((26u, 43u, 60u), (data.SelectLevelID.LargeLevel, data.SelectLevelID.MiddleLevel, data.SelectLevelID.SmallLevel));

            // The XML sets no SendAlternateRequest, so these keep NotSend, the enum's first value,
            // with null data; each query yields one small level, hence two.
            IEnumerable<SmallLevel> others = Smalls(item.GetItemInfo(ItemMode.MODE_1, ItemLayout.TYPE_2).Concat(item.GetItemInfo(ItemMode.MODE_2, ItemLayout.TYPE_1)));
            Assert.Equal(2, others.Count());
            Assert.All(others, s => Assert.Equal((SendAlternativeRequest.NotSend, (ISettingRequestData)null), (s.SendAlternateRequest, s.AlternateRequestData)));
        }

        [Fact]
        public void GetItemInfoReturnsTheDefinitionsOfThatModeAndLayout()
        {
            // The two MODE_1/TYPE_2 entries must come back in file order, and a pair with no
            // entries gives an empty list rather than null.
            IMaintenanceItem item = CreateItem(
                DefinitionXml("MODE_1", "TYPE_1", "0x01", "0x01", "0x01"),
                DefinitionXml("MODE_1", "TYPE_2", "0x01", "0x01", "0x02"),
                DefinitionXml("MODE_1", "TYPE_2", "0x01", "0x01", "0x03"));

            Assert.Equal(new[] { "0x02", "0x03" }, Smalls(item.GetItemInfo(ItemMode.MODE_1, ItemLayout.TYPE_2)).Select(s => s.SmallLevelID));
            Assert.Empty(item.GetItemInfo(ItemMode.MODE_2, ItemLayout.TYPE_1));
        }

        [Fact]
        public void AttachedItemRequiresTheMessageInterfaceAndHasNoView()
        {
            // The required interface matches the feature info's, and detaching the model attached
            // in CreateItem succeeds.
            IMaintenanceItem item = CreateItem();

            Assert.Equal(new[] { typeof(IMaintenanceDomainMessageManageInterface) }, item.GetRequireCategoryInterface());
            Assert.False(item.HasPluginBaseView());
            Assert.True(item.DetachDomainModel(_domainModel));
        }

        [Fact]
        public void OpenedItemIsBoundToAViewModelThatHoldsThePassword()
        {
            IItemViewModel viewModel = OpenItem();

            Assert.Equal("my secret", Assert.IsType<BackupItemModel>(viewModel).Password);
        }

        [Fact]
        public void PreparePageRunsTheBackupToolAndReportsCompletionWhenItExits()
        {
            IItemViewModel viewModel = OpenItem();

            // PreparePage may return before the tool exits, so the test waits up to 30 seconds on
            // the event SettingCompleted sets; the stub stores Completed before setting it, so the
            // tuple is in place once the wait succeeds.
            viewModel.PreparePage();

            Assert.True(_domainModel.WaitSettingCompleted(TimeSpan.FromSeconds(30)));
            // On Windows the args path below is rooted, so Path.Combine returns it unchanged and
            // AppContext.BaseDirectory plays no part.
            Assert.Equal(Tuple.Create(0, 0), _domainModel.Completed);
            // The password reaches the tool as one argument, spaces and all.
            Assert.Equal(new[] { "my secret" }, File.ReadAllLines(Path.Combine(AppContext.BaseDirectory, @"C:\DradeVio\Console\Bin\Backup.exe.args")));
        }

        [Fact]
        public void CloseDomainExtenderReportsCompletion()
        {
            IItemViewModel viewModel = OpenItem();

            Assert.True(viewModel.ValidatePage());
            Assert.True(viewModel.ReflectPage());
            viewModel.CloseDomainExtender();

            // Completed is read without waiting, so the report must be made before
            // CloseDomainExtender returns; PreparePage is never called here, and before any report
            // Completed is null.
            Assert.Equal(Tuple.Create(0, 0), _domainModel.Completed);
        }

        [Fact]
        public void EditMessageIsLoggedAndGot()
        {
            Plugin plugin = Initialize();

            // The message is null here, and the sender is the plug-in itself.
            ReceiveMessageResult result = plugin.OnEditMessageRcvd(plugin, null, MessageKind.EDIT, new MessageResultInfo(), PluginBase.ReceiveMethod.SYNC);

            Assert.Equal(ReceiveMessageResult.GOT, result);
            Assert.EndsWith("Backup:OnEditMessageRcvd:Start\nBackup:OnEditMessageRcvd:End\n", _log.ToString());
        }

        [Fact]
        public void TargetIdNumCountsOnlyForLayoutType1()
        {
            // TargetIDNum is read after each change, so it must follow the current LayoutType and
            // TargetLevel rather than values fixed at construction.
            SettingRequestData data = new SettingRequestData()
            {
                LayoutType = DataLayout.TYPE_1,
                LargeLevelID = new List<uint> { 1 },
                MiddleLevelID = new List<IMiddleLevelID> { null, null },
            };

            data.TargetLevel = 1;
            Assert.Equal(1, data.TargetIDNum);
            data.TargetLevel = 2;
            Assert.Equal(2, data.TargetIDNum);
            // With TYPE_2 the result is 0 although the level and both ID lists are unchanged.
            data.LayoutType = DataLayout.TYPE_2;
            Assert.Equal(0, data.TargetIDNum);
        }
    }
}
