insert into cost_zy_dbxx(dh,nr,zykid) values('zykid','1','1'),('dekmc','电力定额','1'),('ver','1.0','1');
insert into cost_zy_cjsyb(id,nid,pid,sybid,syid,mc,layer,nodeid,sortid,zykid) values
(1,1,0,'R','R','人工','0','1',1,'1'),(2,2,0,'C','C','材料','0','2',2,'1'),(3,3,0,'J','J','机械','0','3',3,'1'),(4,4,0,'Z','Z','主要材料','0','4',4,'1'),(5,5,0,'S','S','设备','0','5',5,'1');
insert into cost_zy_cjb(id,zykid,cjid,mc,xhgg,dw,cjlb,dedj,syid,sortid) values
(1,'1','R0001','技术工','','工日',1,120,'R',1),(2,'1','R0002','普通工','','工日',1,80,'R',2),
(3,'1','C0001','水泥','P.O 42.5','t',2,400,'C',3),(4,'1','C0002','中砂','','m3',2,90,'C',4),(5,'1','C0003','碎石','20~40mm','m3',2,85,'C',5),
(6,'1','C0004','圆钢','Φ10以内','t',2,4200,'C',6),(7,'1','C0005','镀锌铁丝','8#~12#','kg',2,6.5,'C',7),(8,'1','C0006','电焊条','J422','kg',2,7,'C',8),
(9,'1','C0007','板方材','','m3',2,1800,'C',9),(10,'1','C0008','其他材料费','','元',2,1,'C',10),(11,'1','C0009','镀锌螺栓','M16~M24','kg',2,9.5,'C',11),
(12,'1','C0010','水','','m3',2,5,'C',12),(13,'1','P0001','现浇混凝土','C20 碎石40','m3',4,0,'C',13),
(14,'1','J0001','混凝土搅拌机','出料容量400L','台班',3,180,'J',14),(15,'1','J0002','机动绞磨','3t','台班',3,150,'J',15),(16,'1','J0003','载重汽车','5t','台班',3,450,'J',16),
(17,'1','J0004','交流弧焊机','21kVA','台班',3,120,'J',17),(18,'1','J0005','张力机','2×40kN','台班',3,1200,'J',18),(19,'1','J0006','牵引机','90kN','台班',3,1100,'J',19),
(20,'1','Z0001','角钢塔材','Q345','t',5,6500,'Z',20),(21,'1','Z0002','钢芯铝绞线','JL/G1A-240/30','t',5,18000,'Z',21),
(22,'1','Z0003','铝包钢绞线','JLB20A-80','t',5,12000,'Z',22),(23,'1','Z0004','商品混凝土','C25','m3',5,420,'Z',23),
(24,'1','Z0005','接地圆钢','Φ12','t',5,4300,'Z',24),(25,'1','Z0006','复合绝缘子','FXBW-110/100','支',5,350,'Z',25),
(26,'1','S0001','线路避雷器','YH10CX-100/260','台',6,8000,'S',26),
(27,'1','rgtz','人工费调整','','元',1,1,'R',27),(28,'1','cltz','材料费调整','','元',2,1,'C',28),(29,'1','jxtz','机械费调整','','元',3,1,'J',29);
insert into cost_zy_cjb(id,zykid,cjid,mc,xhgg,dw,cjlb,dedj,syid,sortid) values(30,'16','R1601','技术工','','工日',1,120,'R',30),(31,'16','J1601','牵引机','90kN','台班',3,1100,'J',31);
update cost_zy_cjb set scdj=dedj,nbdj=dedj,sc=0,scbh='1',scxs='1',iszdj='0',xs=1,jslb='',cj='',sccj='',bz='',iszc=case when cjlb in(5,6) then '1' else '0' end;
insert into cost_zy_cjphb(id,zykid,phid,cjid,sl,sortid) values(1,'1','P0001','C0001',0.32,1),(2,'1','P0001','C0002',0.46,2),(3,'1','P0001','C0003',0.86,3),(4,'1','P0001','C0010',0.18,4);
update cost_zy_cjb set dedj=(select round(sum(p.sl*c.dedj),2) from cost_zy_cjphb p join cost_zy_cjb c on c.cjid=p.cjid where p.phid='P0001'),scdj=null,nbdj=null where cjid='P0001';
update cost_zy_cjb set scdj=dedj,nbdj=dedj where cjid='P0001';
insert into cost_zy_desyb(id,nid,pid,syid,mc,layer,nodeid,sortid,zykid) values
(1,1,0,'01','第一章 基础工程','0','01',1,'1'),(2,2,1,'0101','土石方工程','1','0101',2,'1'),(3,3,1,'0102','基础浇制','1','0102',3,'1'),
(4,4,0,'02','第二章 杆塔工程','0','02',4,'1'),(5,5,4,'0201','铁塔组立','1','0201',5,'1'),
(6,6,0,'03','第三章 接地工程','0','03',6,'1'),(7,7,6,'0301','接地安装','1','0301',7,'1'),
(8,8,0,'04','第四章 架线工程','0','04',8,'1'),(9,9,8,'0401','导地线架设','1','0401',9,'1'),
(10,10,0,'05','第五章 附件安装工程','0','05',10,'1'),(11,11,10,'0501','绝缘子串安装','1','0501',11,'1');
insert into cost_zy_deb(id,zykid,zmid,syid,sybh,deh,mc,dw,jbdw,factor,sllb,zmlb,fywj,zj,zjid,sortid,nrid,hsxxmc) values
(1,'1','101','0101','0101','XL1-1','线路复测及分坑','基','基','1','','0','0','','0',1,'1',''),
(2,'1','102','0101','0101','XL1-2','杆塔坑挖方 坑深2m以内 普通土','m3','m3','1','','0','0','','0',2,'2','坑深(m)'),
(3,'1','103','0102','0102','XL1-3','现浇基础 混凝土C20','m3','m3','1','','0','0','','0',3,'3',''),
(4,'1','104','0102','0102','XL1-4','基础钢筋加工及安装','t','t','1','','0','0','','0',4,'3',''),
(5,'1','201','0201','0201','XL2-1','角钢塔组立 每基20t以内','t','t','1','','0','0','','0',5,'4',''),
(6,'1','301','0301','0301','XL3-1','接地槽挖方及回填 普通土','m3','m3','1','','0','0','','0',6,'5',''),
(7,'1','302','0301','0301','XL3-2','水平接地体敷设','m','m','1','','0','0','','0',7,'5',''),
(8,'1','401','0401','0401','XL4-1','导线张力架设 240mm2以内 单回路','km','km','1','','0','0','','0',8,'6',''),
(9,'1','402','0401','0401','XL4-2','地线架设 80mm2以内','km','km','1','','0','0','','0',9,'6',''),
(10,'1','501','0501','0501','XL5-1','悬垂绝缘子串安装 单串','串','串','1','','0','0','','0',10,'7',''),
(11,'1','502','0501','0501','XL5-2','耐张绝缘子串安装 单串','组','组','1','','0','0','','0',11,'7','');
insert into cost_zy_decjb(zykid,zmid,cjid,sl) values
('1','101','R0001',0.5),('1','101','R0002',1.0),('1','101','C0008',5),('1','101','J0003',0.02),
('1','102','R0002',0.45),('1','102','C0008',0.5),
('1','103','R0001',1.2),('1','103','R0002',2.4),('1','103','P0001',1.015),('1','103','C0007',0.02),('1','103','C0005',0.3),('1','103','C0010',0.5),('1','103','J0001',0.08),('1','103','J0003',0.01),
('1','104','R0001',6.0),('1','104','R0002',8.0),('1','104','C0004',1.02),('1','104','C0005',5),('1','104','C0006',3),('1','104','J0004',0.4),
('1','201','R0001',4.2),('1','201','R0002',6.5),('1','201','C0009',2.0),('1','201','C0008',15),('1','201','J0002',0.35),('1','201','J0003',0.05),
('1','301','R0002',0.5),('1','301','C0008',0.2),
('1','302','R0001',0.02),('1','302','R0002',0.03),('1','302','C0006',0.05),('1','302','J0004',0.005),
('1','401','R0001',28),('1','401','R0002',40),('1','401','C0005',6),('1','401','C0008',120),('1','401','J0005',1.2),('1','401','J0006',1.2),('1','401','J0003',0.4),
('1','402','R0001',8),('1','402','R0002',12),('1','402','C0008',30),('1','402','J0002',0.8),('1','402','J0003',0.2),
('1','501','R0001',0.3),('1','501','R0002',0.4),('1','501','C0008',2),
('1','502','R0001',0.8),('1','502','R0002',1.0),('1','502','C0008',4),('1','502','J0002',0.05);
insert into cost_zy_desyb(id,nid,pid,syid,mc,layer,nodeid,sortid,zykid) values(12,12,0,'06','第六章 工地运输','0','06',12,'1');
insert into cost_zy_deb(id,zykid,zmid,syid,sybh,deh,mc,dw,jbdw,factor,sllb,zmlb,fywj,zj,zjid,sortid,nrid,hsxxmc) values(12,'1','601','06','06','XL6-1','人力运输 线材','t·km','t·km','1','','0','0','','0',12,'',''),(13,'1','602','06','06','XL6-2','汽车运输 线材','t·km','t·km','1','','0','0','','0',13,'','');
insert into cost_zy_decjb(zykid,zmid,cjid,sl) values('1','601','R0002',0.5),('1','602','J0003',0.01);
insert into cost_zy_deb(id,zykid,zmid,syid,sybh,deh,mc,dw,jbdw,factor,sllb,zmlb,fywj,zj,zjid,sortid,nrid,hsxxmc) values(14,'1','403','0401','0401','XL4-3','跨越架设 一般公路','处','处','1','','0','0','','0',14,'6',''),(15,'16','1601','0401','0401','XL4-4','导线架设 一般架线 单回路','km','km','1','','0','0','','0',15,'6','');
insert into cost_zy_decjb(zykid,zmid,cjid,sl) values('1','403','R0001',2),('1','403','R0002',4),('1','403','C0007',0.1),('1','403','J0003',0.1),('16','1601','R1601',8),('16','1601','J1601',0.4);
insert into auto(id,mbid,zykid,修改,类别,表格名称,范围,工程量,定额号1,运距1,运距2) values(1,1,'1',0,'0','导线','0','=人力重量','XL6-1',0,9999),(2,1,'1',0,'0','导线','0','=汽车重量','XL6-2',0,9999);
insert into auto(id,mbid,zykid,修改,类别,表格名称,item,定额号1,工程量,统计类型) values(3,1,'1',0,'公路','跨越','架空线路本体工程.架线工程','XL4-3',null,'跨越'),(4,1,'16',0,'导线','导线架设','架空线路本体工程.架线工程','XL4-4','=长度','导线');
insert into auto_sql(id,lb,mbid,表格名称,关联表格,sql,换算关联) values(1,'2',1,'tbl工程线路导线Ex','导线架设','类别=''@subtype@''','');
update cost_zy_decjb set id=rowid,nid=rowid,sortid=rowid,deh=(select deh from cost_zy_deb d where d.zmid=cost_zy_decjb.zmid);
update cost_zy_deb set rgf=(select ifnull(round(sum(d.sl*c.dedj),2),0) from cost_zy_decjb d join cost_zy_cjb c on c.cjid=d.cjid where d.zmid=cost_zy_deb.zmid and c.cjlb=1),
clf=(select ifnull(round(sum(d.sl*c.dedj),2),0) from cost_zy_decjb d join cost_zy_cjb c on c.cjid=d.cjid where d.zmid=cost_zy_deb.zmid and c.cjlb=2),
jxf=(select ifnull(round(sum(d.sl*c.dedj),2),0) from cost_zy_decjb d join cost_zy_cjb c on c.cjid=d.cjid where d.zmid=cost_zy_deb.zmid and c.cjlb=3);
update cost_zy_deb set jj=rgf+clf+jxf;
update cost_zy_deb set zj=substr(syid,1,2);
insert into cost_zy_deazjjfb(zjid,mbid,hzpage,lbmc,qfmc,qfjs,rgfl,clfl,jxfl) select substr(syid,1,2),1,'子目费用','地形增加费','地形增加费','rgfhj+jxfhj',100,0,100 from cost_zy_desyb where pid=0;
insert into cost_zy_depag(nrid,nr,fz,kwnr) values('1','工作内容：复测、分坑、钉桩。','',''),('2','工作内容：挖方、修整、排水。','',''),
('3','工作内容：模板、浇制、养护、拆模。','',''),('4','工作内容：组装、立塔、紧固螺栓。','',''),('5','工作内容：挖槽、敷设、焊接、回填。','',''),
('6','工作内容：展放、紧线、附件安装、弧垂观测。','',''),('7','工作内容：组装、挂线、调整。','','');
insert into cost_zy_hsxxmc(id,nr,jx) values(1,'|a=复测距离|b=换算内容|c=基本距离(km)|d=步距(km)|e=实际距离(km)|','jl');
insert into cost_zy_xmlx(id,xmid,pid,code,deh,mc,dw,rgxs,clxs,jxxs,cjxs,sortid,isyc) values
(1,0,0,'1','','架空线路本体工程','',1,1,1,1,1,0),(2,0,1,'1.1','','基础工程','',1,1,1,1,2,0),(3,0,1,'1.2','','杆塔工程','',1,1,1,1,3,0),(4,0,1,'1.3','','架线工程','',1,1,1,1,4,0);
insert into tblmateriallist(id,zykid,code,materid,name,spec1,unit,type,subtype,mktprice,bgtprice,orgprice,orgbgtprice,weight,sortid) values
(1,'1','Z0001','1','角钢塔材','Q345','t','普通材料','塔材',6500,6500,6500,6500,1000,1),(2,'1','Z0002','2','钢芯铝绞线','JL/G1A-240/30','t','普通材料','导线',18000,18000,18000,18000,1000,2),
(3,'1','Z0003','3','铝包钢绞线','JLB20A-80','t','普通材料','地线',12000,12000,12000,12000,1000,3),(4,'1','Z0004','4','商品混凝土','C25','m3','普通材料','商品混凝土',420,420,420,420,2400,4),
(5,'1','Z0005','5','接地圆钢','Φ12','t','普通材料','接地',4300,4300,4300,4300,1000,5),(6,'1','Z0006','6','复合绝缘子','FXBW-110/100','支','普通材料','绝缘子',350,350,350,350,5,6);
insert into tbl线路类型(id,mc,zyid,sortid) values(1,'单回路',1,1),(2,'双回路',1,2);
insert into stbgset(id,tname,zhlb,datafield,mc,width,isyc,sortid) values(1,'Cost_zy_cjphb','-1','Cost_zy_cjphb.scsl','0',80,0,1);
insert into stbgset(id,tname,zhlb,datafield,mc,width,isyc,sortid,combolist) values
(300,'tbl工程线路导线Ex','-1','subtype','类别',70,0,1,'|导线|跳线'),
(301,'tbl工程线路导线Ex','-1','型号','型号',120,0,2,''),
(302,'tbl工程线路导线Ex','-1','架线方式','架线方式',80,0,3,'|一般架线|张力架线'),
(303,'tbl工程线路导线Ex','-1','分裂数','分裂数',60,0,4,''),
(304,'tbl工程线路导线Ex','-1','相数','相数',50,0,5,''),
(305,'tbl工程线路导线Ex','-1','长度','长度(km)',70,0,6,''),
(306,'tbl工程线路避雷线','-1','subtype','类别',70,0,1,'|地线|'),
(307,'tbl工程线路避雷线','-1','型号','型号',120,0,2,''),
(308,'tbl工程线路避雷线','-1','架线方式','架线方式',80,0,3,'|一般架线|张力架线'),
(309,'tbl工程线路避雷线','-1','线材类型','线材类型',90,0,4,'|钢绞线|铝包钢绞线'),
(310,'tbl工程线路避雷线','-1','根数','根数',50,0,5,''),
(311,'tbl工程线路避雷线','-1','长度','长度(km)',70,0,6,''),
(312,'tbl工程线路光缆','-1','subtype','类别',70,0,1,'|OPGW|ADSS'),
(313,'tbl工程线路光缆','-1','型号','型号',120,0,2,''),
(314,'tbl工程线路光缆','-1','芯数','芯数',50,0,3,''),
(315,'tbl工程线路光缆','-1','长度','长度(km)',70,0,4,'');
insert into tbl土质比例(id,mbid,mc,sl,sortid,layerid,glid) values(1,1,'普通土',100,1,1,'1'),(2,1,'坚土',0,2,2,'2'),(3,1,'松砂石',0,3,3,'3'),(4,1,'岩石',0,4,4,'4');
insert into tblmodeltsfformula(id,mbid,公式名称,参数名称,参数说明,参数值,组件字段,公式,sortid) values
(1,1,'电杆坑','a','坑长(m)',0.8,'长','(a+2*fy)*(b+2*fy)*h',1),(2,1,'电杆坑','b','坑宽(m)',0.8,'宽','(a+2*fy)*(b+2*fy)*h',2),(3,1,'电杆坑','h','坑深(m)',1.9,'坑深','(a+2*fy)*(b+2*fy)*h',3);
-- 导入时的模板号（ImportZjXml 为 2，OperateXml.GetXmlDataTest 为 4）同样有公式和土质
insert into tblmodeltsfformula(id,mbid,公式名称,参数名称,参数说明,参数值,组件字段,公式,sortid) select id+10*m,m,公式名称,参数名称,参数说明,参数值,组件字段,公式,sortid from tblmodeltsfformula,(select 2 m union select 4) where mbid=1;
insert into tbl土质比例(id,mbid,mc,sl,sortid,layerid,glid) select id+10*m,m,mc,sl,sortid,layerid,glid from tbl土质比例,(select 2 m union select 4) where mbid=1;
insert into cost_tj_settjb(id,tname,pname,title,ico,sortid,isyc,mbid,bz) values(1,'zjf','tjb','建筑工程','1',1,1,1,''),(2,'zjf','tjb','安装工程','2',2,1,1,'');
insert into cost_tj_kcfzcd(id,编号,复杂程度,因素分类,因素,分值,电力类型,因素名称) values(1,'01','I','地形','平地',1,'1','地形地貌'),(2,'02','I','地质','简单',1,'1','地质条件'),(3,'01','II','地形','丘陵',3,'1','地形地貌'),(4,'02','II','地质','较复杂',3,'1','地质条件');
insert into cost_tj_kcjj(id,复杂程度分值,收费基价,电力类型,等级,说明) values(1,'2','10000','1','I','110kV单回路'),(2,'6','15000','1','II','110kV单回路');
insert into cost_tj_kctzxs(id,序号,电力类型,工作内容,系数,备注,全局,初设,施工图,独立计算,计算基础,选用) values(1,'1','1','高海拔地区','1.1','','0','0','0','0','','0');
insert into cost_tj_kcbl(infoname,infocost,电力类型) values('作业准备费(%)','15','1');
insert into cost_zy_dqtable(rescode,resname,spec,spell,rgqtypersb,rlqtypersb,dqsbbaseprice,tzsbbaseprice,rlqtypertzsb,dqtypertzsb,sortid) values('CB01','拖轮','1000kW','tl',10,2,5000,3000,1,0,1),('CB02','驳船','500t','bc',6,1,3000,2000,1,0,2);
insert into cost_zy_dqspeed(rescode,style,speed,sortid) values('CB01','自航',10,1),('CB02','拖航',5,2);
insert into cost_zy_boat(rescode,firstcost,sortid) values('CB01',8000,1),('CB02',5000,2);
insert into cost_zy_starend(rescode,area,qty,sortid) values('CB01','沿海地区',2,1),('CB02','沿海地区',2,2);
insert into stbgset(id,tname,zhlb,datafield,mc,width,isyc,sortid) values(1401,'Cost_zy_DQTable','-1','rescode','编号',60,0,1),(1402,'Cost_zy_DQTable','-1','resname','名称',120,0,2),(1403,'Cost_zy_DQTable','-1','spec','规格',80,0,3),(1404,'Cost_zy_DQTable','-1','dqsbbaseprice','调遣基价',80,0,4);
insert into tblmaterialcatalog(id,layerid,zykid,name) values(1,'001','3','主要材料'),(2,'001001','3','线路材料');
update tblmateriallist set zykid='3',category=2;
insert into tblgroupwarelist(id,groupwareid,type,restype,parentid,code,name,unit,amount,item,sortid,"check",zykid) values
(1,'2','1','0','0','XL4-1','导线张力架设 240mm2以内 单回路','km',0.5,'架空线路本体工程.架线工程.架线工程',1,'1','3'),
(2,'2','1','1','1','Z0002','钢芯铝绞线','t',1,'架空线路本体工程.架线工程.架线工程',2,'1','3');
insert into cost_sd_glzyk(glzykid,orzykid) values(1,'3');
insert into stbgset(id,tname,zhlb,datafield,mc,width,isyc,sortid) values(101,'TBLMATERIALCATALOG','-1','name','分类',160,0,1),
(102,'TBLMATERIALLIST','-2','code','编码',70,0,1),(103,'TBLMATERIALLIST','-2','name','名称',120,0,2),(104,'TBLMATERIALLIST','-2','spec1','规格型号',100,0,3),(105,'TBLMATERIALLIST','-2','unit','单位',50,0,4),
(106,'TBLMATERIALLIST','-2','type','类别',60,0,5),(107,'TBLMATERIALLIST','-2','subtype','材料类型',80,0,6),(108,'TBLMATERIALLIST','-2','mktprice','市场价',70,0,7),
(109,'TBLGROUPWARELIST','-1','code','编号',80,0,1),(110,'TBLGROUPWARELIST','-1','name','名称',140,0,2),(111,'TBLGROUPWARELIST','-1','unit','单位',50,0,3),(112,'TBLGROUPWARELIST','-1','amount','数量',60,0,4),(113,'TBLGROUPWARELIST','-1','item','定额库',100,0,5);
update cost_zy_xmlx set tjid=2;
insert into stbgset(id,tname,zhlb,datafield,mc,width,isyc,sortid) values(121,'Cost_zy_xmlx','-2','code','序号',60,0,1),(122,'Cost_zy_xmlx','-2','mc','名称',160,0,2),
(123,'Cost_zy_xmlx','-2','rgxs','人工系数',70,0,3),(124,'Cost_zy_xmlx','-2','clxs','材料系数',70,0,4),(125,'Cost_zy_xmlx','-2','jxxs','机械系数',70,0,5),
(126,'Cost_tj_fyb','-1','sortid','序号',50,0,1),(127,'Cost_tj_fyb','-1','mc','名称',160,0,2),(128,'Cost_tj_fyb','-1','fl','费率',60,0,3),(129,'Cost_tj_fyb','-1','fl1','费率1',60,0,4),(130,'Cost_tj_fyb','-1','qfjs','计算基础',120,0,5),(131,'Cost_tj_fyb','-1','bz','备注',80,0,6);
insert into cost_zy_bcptype(sno,bcptype) values('1','C20砼');
insert into cost_zy_bcpspecoption(bcptype,sno,specname,specoption) values('C20砼','1','拌制方式','现场'),('C20砼','2','拌制方式','商品');
insert into cost_zy_bcpspecstr(bcpcode,bcptype,name,spec) values('P0001','C20砼','C20碎石砼（现场）','C20 碎石40'),('Z0004','C20砼','C20碎石砼（商品）','C20 碎石40');
insert into cost_zy_hsxx(id,zykid,zmid,hslb,hsnr) values(1,'1','0','8','J0001');
insert into cost_zy_hsxx(id,zykid,zmid,hslb,fzh,tsxx,hsnr) values(2,'1','101','6','1','复测距离每增加1km','sl=2;bj=1|R0002,0.1');
insert into stbgset(id,tname,zhlb,datafield,mc,width,isyc,sortid) values(1701,'Cost_zy_desyb','-1','syid||'' ''||mc BTM','定额目录',335,0,1);
insert into cost_tj_sjck(type,dydj,sortid,totalfee,basefee) values('1','',1,200000,9000),('1','',2,500000,20900),('1','',3,1000000,38800),
('2','110kV',4,100,3),('2','110kV',5,500,2),('2','110kV',6,1000,1);
insert into cost_tj_sjgz(id,type,sortid,xh,mc,jssortid,code,jsgs,je) values(1,'1',1,'1','工程设计收费计费额',1,'gcsjf','gcsjf',0),(2,'1',2,'2','工程设计收费基准价',2,'sfjj','sfjj',0),
(3,'1',3,'3','专业调整系数',3,'','',1.2),(4,'1',4,'4','工程设计费',4,'sjfhj','F2*F3',0),
(5,'2',1,'1','工程设计收费计费额',1,'gcsjf','gcsjf',0),(6,'2',2,'2','工程设计收费基准价',2,'sfjj','sfjj',0),(7,'2',3,'3','工程设计费',3,'sjfhj','F2',0);
insert into tbl主材价差(id,stid,类型,bh,mc,dw,dj1) values(1,'1','1','1','钢芯铝绞线','t','15000'),(2,'2','1','2','角钢塔材','t','6000');
