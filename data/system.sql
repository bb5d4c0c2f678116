create table Cost_sd_set(id integer,code text,mc text,nr text);
create table Cost_sd_xx(id integer,nid integer,flmc text,b1 text,mc text,nr text,fyid integer,type text,isyc integer,sortid integer,code text,datasource text,zyid integer,mbid integer);
create table Cost_sd_mb(id integer,mbmc text,lxid text,trmc text,trzyid text,sortid integer);
create table Cost_sd_lx(id integer,zyid integer,mc text,sortid integer);
create table Cost_sd_zy(id integer,zyid integer,mc text,sortid integer);
create table Cost_sd_sf(id integer,mc text,nr text,sortid integer);
create table Cost_sd_tzgs(id integer,code text,mc text,mc1 text);
create table cost_sd_dxlx(id integer,zyid integer,mc text,sortid integer);
create table Cost_sd_jjlb(id integer,zyid integer,mc text,fl numeric);
create table t_setting(setid text,setname text,setvalue text);
insert into Cost_sd_set(id,code,mc,nr) values(1,'path','工程文件保存路径',''),(2,'ver','版本','1.0');
insert into Cost_sd_zy(id,zyid,mc,sortid) values(2,1,'电网工程',1);
insert into Cost_sd_lx(id,zyid,mc,sortid) values(1,2,'架空输电线路工程',1);
insert into Cost_sd_mb(id,mbmc,lxid,trmc,trzyid,sortid) values(1,'架空输电线路工程','1','输电线路工程','1',1),(2,'港口工程','12','输电线路工程','12',2);
insert into Cost_sd_sf(id,mc,nr,sortid) values(1,'示例省','01',1),(2,'其他省','02',2);
insert into Cost_sd_tzgs(id,code,mc,mc1) values(1,'01','国家电网','国网'),(2,'02','地方电力','地方');
insert into cost_sd_dxlx(id,zyid,mc,sortid) values(1,1,'110kV架空线路工程',1),(2,1,'220kV架空线路工程',2),(3,1,'35kV架空线路工程',3);
insert into Cost_sd_jjlb(id,zyid,mc,fl) values(1,1,'估算',0),(2,1,'概算',0),(3,1,'预算',0),(4,1,'结算',0);
insert into t_setting(setid,setname,setvalue) values('0001','log','0');
insert into Cost_sd_xx(id,nid,flmc,b1,mc,nr,fyid,type,isyc,sortid,code,datasource,zyid,mbid) values
(1,1,'工程概况','gcmc','工程名称','110kV架空线路本体工程',2,'0',0,1,'','',1,1),
(2,2,'工程概况','gcbh','工程编号','001',2,'0',0,2,'','',1,1),
(3,3,'工程概况','zymc','专业名称','架空输电线路工程',2,'0',0,3,'','',1,1),
(4,4,'工程概况','jjlb','计价类别','概算',1,'0',0,4,'','估算|概算|预算|结算',1,1),
(5,5,'工程概况','gcxz','工程性质','新建',1,'0',0,5,'','新建|扩建|改造',1,1),
(6,6,'工程概况','dydj','电压等级','110kV',1,'0',0,6,'','10kV|35kV|110kV|220kV|500kV',1,1),
(7,7,'工程概况','xllx','线路类型','单回路',1,'0',0,7,'','单回路|双回路|多回路',1,1),
(8,8,'工程概况','sfmc','省份','示例省',1,'0',0,8,'','Cost_sd_sf',1,1),
(9,9,'工程概况','dqlb','地区类别','一类',1,'0',0,9,'','一类|二类|三类',1,1),
(10,10,'工程概况','bzdw','编制单位','',2,'0',0,10,'','',1,1),
(11,11,'工程概况','bzrq','编制日期','2024-01-01',2,'0',0,11,'','',1,1),
(12,12,'取费设置','iswh','危害作业','否',1,'0',0,12,'','是|否',1,1),
(13,13,'取费设置','rgsgs','人工费调整系数','1.00',2,'0',0,13,'','',1,1),
(14,14,'取费设置','jjsgs','机械费调整系数','1.00',2,'0',0,14,'','',1,1),
(15,15,'取费设置','cjsgs','材料费调整系数','1.00',2,'0',0,15,'','',1,1),
(16,16,'取费设置','sbfl','设备运杂费率(%)','0.7',2,'0',0,16,'','',1,1),
(17,17,'取费设置','zcgcf','主材计入工程费','是',1,'0',0,17,'','是|否',1,1),
(18,18,'取费设置','sbgcf','设备计入工程费','否',1,'0',0,18,'','是|否',1,1),
(19,19,'取费设置','sjfl','税金费率(%)','9',2,'0',0,19,'','',1,1),
(20,20,'取费设置','xxfl','信息费率(%)','0',2,'0',0,20,'','',1,1);
create table Cost_sd_cd(id integer,pid integer,layer text,cdname text,cdvalue text,cdico text,cdsm text,cdkjj text,yc text,isqat text,isctb text,sortid integer);
insert into Cost_sd_cd(id,pid,layer,cdname,cdvalue,cdico,cdsm,cdkjj,yc,isqat,isctb,sortid) values
(1,0,'0','文件','tab_file','','','','0','0','0',1),
(2,0,'0','编辑','tab_edit','','','','0','0','0',2),
(3,0,'0','计算','tab_calc','','','','0','0','0',3),
(4,0,'0','费用','tab_fee','','','','0','0','0',4),
(5,0,'0','工具','tab_tool','','','','0','0','0',5),
(6,0,'0','报表','tab_report','','','','0','0','0',6),
(7,0,'0','帮助','tab_help','','','','0','0','0',7),
(8,1,'1','工程','grp_prj','','','','0','0','0',8),
(14,1,'1','导入','grp_import','','','','0','0','0',9),
(20,2,'1','剪贴板','grp_clip','','','','0','0','0',10),
(26,2,'1','插入','grp_insert','','','','0','0','0',11),
(34,2,'1','移动','grp_move','','','','0','0','0',12),
(40,3,'1','定额','grp_de','','','','0','0','0',13),
(46,3,'1','计算','grp_calc','','','','0','0','0',14),
(52,4,'1','取费','grp_qf','','','','0','0','0',15),
(57,4,'1','其他费用','grp_qtfy','','','','0','0','0',16),
(64,5,'1','价格','grp_price','','','','0','0','0',17),
(69,5,'1','工具','grp_tool','','','','0','0','0',18),
(73,6,'1','报表','grp_report','','','','0','0','0',19),
(77,7,'1','帮助','grp_help','','','','0','0','0',20),
(9,8,'2','新建','new','new.bmp','新建工程文件','Control, N','0','0','0',21),
(10,8,'2','打开','open','open.bmp','打开工程文件','Control, O','0','0','0',22),
(11,8,'2','保存','save','save.bmp','保存工程文件','Control, S','0','0','0',23),
(12,8,'2','打开项目','openxm','openxm.bmp','打开选中的单位工程','','0','0','0',24),
(13,8,'2','恢复文件','recover','recover.bmp','从临时文件恢复工程','','0','0','0',25),
(15,14,'2','导入Excel','dr_excel','dr_excel.bmp','从Excel导入数据','','0','0','0',26),
(16,14,'2','导入工程','dr_prj','dr_prj.bmp','导入其他工程文件的单位工程','','0','0','0',27),
(17,14,'2','导入备份','dr_bin','dr_bin.bmp','从备份文件导入','','0','0','0',28),
(18,14,'2','导入XML','drxml','drxml.bmp','导入XML工程数据','','0','0','0',29),
(19,14,'2','读取数据','Read','Read.bmp','读取外部数据','','0','0','0',30),
(21,20,'2','剪切','Cut','Cut.bmp','剪切选中行','Control, X','0','0','0',31),
(22,20,'2','复制','Copy','Copy.bmp','复制选中行','Control, C','0','0','0',32),
(23,20,'2','粘贴','Paste','Paste.bmp','粘贴到当前位置','Control, V','0','0','0',33),
(24,20,'2','删除','Delete','Delete.bmp','删除选中行','Delete','0','0','0',34),
(25,20,'2','查找','Find','Find.bmp','查找定额或材料','Control, F','0','0','0',35),
(27,26,'2','插入行','AddRow1','AddRow1.bmp','在当前行前插入','','0','0','0',36),
(28,26,'2','添加子行','AddRow2','AddRow2.bmp','添加下级行','','0','0','0',37),
(29,26,'2','插入项目','InsertItem','InsertItem.bmp','插入章节项目','','0','0','0',38),
(30,26,'2','插入定额','addh3','addh3.bmp','插入定额子目','','0','0','0',39),
(31,26,'2','插入主材','addh4','addh4.bmp','插入主要材料','','0','0','0',40),
(32,26,'2','插入清单','addhqd','addhqd.bmp','插入清单项目','','0','0','0',41),
(33,26,'2','插入设备','addhsb','addhsb.bmp','插入设备','','0','0','0',42),
(35,34,'2','上移','Move1','Move1.bmp','当前行上移','','0','0','0',43),
(36,34,'2','下移','Move2','Move2.bmp','当前行下移','','0','0','0',44),
(37,34,'2','升级','Move3','Move3.bmp','当前行升一级','','0','0','0',45),
(38,34,'2','降级','Move4','Move4.bmp','当前行降一级','','0','0','0',46),
(39,34,'2','排序','sort','sort.bmp','按定额顺序排序','','0','0','0',47),
(41,40,'2','子目换算','zmhs','zmhs.bmp','定额子目换算','','0','0','0',48),
(42,40,'2','补充定额','bcde','bcde.bmp','编制补充定额','','0','0','0',49),
(43,40,'2','商品混凝土','sphnt','sphnt.bmp','商品混凝土换算','','0','0','0',50),
(44,40,'2','材机调整','cost_cjtz','cost_cjtz.bmp','人材机系数调整','','0','0','0',51),
(45,40,'2','提料单','tld','tld.bmp','生成提料单','','0','0','0',52),
(47,46,'2','计算全部','ComputeTotal','ComputeTotal.bmp','重新计算当前工程','F9','0','0','0',53),
(48,46,'2','工料换算','GLHS','GLHS.bmp','工料机换算','','0','0','0',54),
(49,46,'2','批量换算','SpHs','SpHs.bmp','批量子目换算','','0','0','0',55),
(50,46,'2','市场价系数','scxs','scxs.bmp','设置市场价系数','','0','0','0',56),
(51,46,'2','清单转概算','QdTransGs','QdTransGs.bmp','清单工程转为概算','','0','0','0',57),
(53,52,'2','费用计算','Cost_fyjs','Cost_fyjs.bmp','计算取费表','','0','0','0',58),
(54,52,'2','导入费率','drfl','drfl.bmp','从费率库导入费率','','0','0','0',59),
(55,52,'2','系数管理','xsgl','xsgl.bmp','费率系数管理','','0','0','0',60),
(56,52,'2','港口设置','set1','set1.bmp','港口工程设置','','0','0','0',61),
(58,57,'2','设计费','designfee','designfee.bmp','工程设计费计算','','0','0','0',62),
(59,57,'2','勘察费','kcfee','kcfee.bmp','勘察费计算','','0','0','0',63),
(60,57,'2','船舶调遣费','dqf','dqf.bmp','船舶调遣费计算','','0','0','0',64),
(61,57,'2','安装试运转费','yzfy','yzfy.bmp','安装试运转费设置','','0','0','0',65),
(62,57,'2','贷款利息','fz_dklx','fz_dklx.bmp','建设期贷款利息','','0','0','0',66),
(63,57,'2','基本预备费','fz_jcybf','fz_jcybf.bmp','基本预备费计算','','0','0','0',67),
(65,64,'2','价格维护','jgwh','jgwh.bmp','材料价格维护','','0','0','0',68),
(66,64,'2','新建价格库','newjgk','newjgk.bmp','新建价格库文件','','0','0','0',69),
(67,64,'2','材设维护','zcwh','zcwh.bmp','主材设备库维护','','0','0','0',70),
(68,64,'2','设备属性','sbsx','sbsx.bmp','设备属性设置','','0','0','0',71),
(70,69,'2','项目计划','projectplan','projectplan.bmp','项目计划管理','','0','0','0',72),
(71,69,'2','表格设置','View_bg','View_bg.bmp','表格显示设置','','0','0','0',73),
(72,69,'2','维护命令','runcommand','runcommand.bmp','数据维护命令','','0','0','0',74),
(74,73,'2','报表查看','reportread','reportread.bmp','查看和打印报表','','0','0','0',75),
(75,73,'2','报表设计','displayviewer','displayviewer.bmp','设计报表模板','','0','0','0',76),
(76,73,'2','新增报表','reportadd','reportadd.bmp','新增报表','','0','0','0',77),
(78,77,'2','关于','about','about.bmp','关于本软件','F1','0','0','0',78);
