// Stands in for the operator console: loads BackupDomainExtender.dll from its own folder and runs
// each of the plug-in's jobs in the order the console does, printing each result.
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using ConsoleStubs;
using Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain;
using Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.Core;
using Dradevio.Platform.CommonResources.PluginBases;
using Dradevio.Platform.Frameworks.Creators;
using Dradevio.Platform.Frameworks.Infos;
using Dradevio.Platform.Frameworks.Interfaces;
using SettingMode = Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.SettingMode;

namespace ConsoleHost
{
    public static class Program
    {
        private class EditMessage : IMessage
        {
        }

        public static int Main(string[] args)
        {
            if (args.Length != 1)
            {
                Console.Error.WriteLine("usage: ConsoleHost <password>");
                return 2;
            }

            // Load and identify.
            Assembly assembly = Assembly.LoadFrom(Path.Combine(AppContext.BaseDirectory, "BackupDomainExtender.dll"));
            Type pluginType = assembly.GetTypes().First(t => typeof(IPlugin).IsAssignableFrom(t) && !t.IsAbstract);
            IPlugin plugin = (IPlugin)Activator.CreateInstance(pluginType);
            Console.WriteLine($"Loaded {pluginType.FullName}");
            IQuery query = (IQuery)plugin;
            IPluginCreator creator = query.QueryInterface<IPluginCreator>();
            Console.WriteLine($"Author: {creator.GetAutherName()}, description: {creator.GetDescription()}, official name: {creator.GetOfficialName()}, version: {creator.GetVersion()}");
            IDomainExtenderCreator extenderCreator = query.QueryInterface<IDomainExtenderCreator>();
            Console.WriteLine($"IDomainExtenderCreator: {extenderCreator != null}; IDomainModel: {query.QueryInterface<IDomainModel>() != null}");

            // Initialise.
            DomainExtenderBase extenderBase = (DomainExtenderBase)plugin;
            extenderBase.SetPlatform(new ConsolePlatform(Console.Out));
            Console.WriteLine($"Initialize: {extenderBase.Initialize()}");
            Console.WriteLine($"InitializeEnd: {extenderBase.InitializeEnd()}");

            // Features and instances.
            MaintenanceDomainModel domainModel = new MaintenanceDomainModel(args[0]);
            foreach (DomainExtenderFeatureInfo feature in extenderCreator.GetDomainExtenderFeatureInfo())
            {
                DomainExtenderSupportedInfo supported = feature.DomainExtenderSupportedInfo;
                Console.WriteLine($"Feature: {feature.DomainExtenderInstanceInfo.Name}, domain {supported.DomainName}, requires {string.Join(", ", supported.RequireDomainInterface.Select(t => t.Name))}, supplies {supported.SupplyInterface.Name}");
            }
            DomainExtenderInstanceInfo instanceInfo = extenderCreator.GetDomainExtenderInstanceInfo(domainModel, new DomainExtenderOption()).Single();
            Console.WriteLine($"Instance: {instanceInfo.Name}, {instanceInfo.Index}, {instanceInfo.Enabled}");

            // Create the item and attach it.
            IMaintenanceItem item = (IMaintenanceItem)extenderCreator.GetDomainExtender(instanceInfo, domainModel);
            Console.WriteLine($"AttachDomainModel: {item.AttachDomainModel(domainModel)}");
            Console.WriteLine($"GetRequireCategoryInterface: {string.Join(", ", item.GetRequireCategoryInterface().Select(t => t.Name))}");
            Console.WriteLine($"HasPluginBaseView: {item.HasPluginBaseView()}");

            SmallLevel firstItem = null;
            foreach (Dradevio.Consoles.DomainExtenders.Interfaces.MaintenanceDomain.Core.SettingMode definition in item.GetItemInfo(SettingMode.MODE_2, LayoutType.TYPE_2))
            {
                foreach (LargeLevel large in definition.Type.ListLargeLevel)
                    foreach (MidLevel middle in large.MidLevelList)
                        foreach (SmallLevel small in middle.SmallLevelList)
                        {
                            var data = small.AlternateRequestData;
                            Console.WriteLine($"Item {definition.Mode}/{definition.Type.Type} {large.LargeLevelID}/{middle.MiddleLevelID}/{small.SmallLevelID}: {small.SendAlternateRequest}, "
                                + $"{data.SettingMode}/{data.LayoutType}, target level {data.TargetLevel} ({data.TargetLevelID.LargeLevel}, {data.TargetLevelID.MiddleLevel}), "
                                + $"select level {data.SelectLevel} ({data.SelectLevelID.LargeLevel}, {data.SelectLevelID.MiddleLevel}, {data.SelectLevelID.SmallLevel})");
                            firstItem = firstItem ?? small;
                        }
            }

            // Open the item and run the backup.
            Console.WriteLine($"GetItemView: {item.GetItemView(firstItem)?.ToString() ?? "no view"}");
            IItemViewModel viewModel = firstItem.RelativeItemViewModel;
            Console.WriteLine($"Item view model: {viewModel.GetType().Name}");
            viewModel.PreparePage();
            if (!domainModel.WaitSettingCompleted(TimeSpan.FromSeconds(30)))
            {
                Console.Error.WriteLine("The backup tool did not report completion.");
                return 1;
            }
            Console.WriteLine($"ValidatePage: {viewModel.ValidatePage()}, ReflectPage: {viewModel.ReflectPage()}");
            viewModel.DeletePage();
            viewModel.CloseDomainExtender();
            Console.WriteLine($"DetachDomainModel: {item.DetachDomainModel(domainModel)}");

            // Edit message.
            Console.WriteLine($"OnEditMessageRcvd: {plugin.OnEditMessageRcvd(plugin, new EditMessage(), MessageKind.EDIT, new MessageResultInfo(), PluginBase.ReceiveMethod.SYNC)}");
            return 0;
        }
    }
}
