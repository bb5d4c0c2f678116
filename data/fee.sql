create table cost_fl_ml(id integer,fileid text,mbid integer,sfmc text,wjmc text,zyid integer,sortid integer,bz text);
create table cost_fl_xs(id integer,mbid integer,zyid integer,sfmc text,wjmc text,tblmc text,partname text,code text,value text,lb numeric,sortid integer);
create table cost_fl_flset(mbid integer,tname text,zhlb text,strcz text);
create table cost_fl_flbtm(code text,mbid integer,mc text);
create table cost_fl_flxx(mbid integer,code text collate nocase,xmlx text,qflb text,rate text,defaultrate numeric,je numeric,sqlstr text,id integer);
create table stbgset(id integer,tname text,zhlb text,datafield text,mc text,width integer,isyc integer,sortid integer,geshi text);
insert into cost_fl_ml(id,fileid,mbid,sfmc,wjmc,zyid,sortid,bz) values(1,'1',1,'示例省','示例省输变电工程费率(2024)',1,1,'');
insert into cost_fl_xs(id,mbid,zyid,sfmc,wjmc,tblmc,partname,code,value,lb,sortid) values
(1,1,1,'示例省','示例省输变电工程费率(2024)','费用表','建筑工程取费表','2','fl=12,fl1=12',0,1),(2,1,1,'示例省','示例省输变电工程费率(2024)','费用表','建筑工程取费表','3','fl=25,fl1=25',0,2),
(3,1,1,'示例省','示例省输变电工程费率(2024)','费用表','建筑工程取费表','4','fl=5,fl1=5',0,3),(4,1,1,'示例省','示例省输变电工程费率(2024)','费用表','建筑工程取费表','5','fl=9,fl1=9',0,4),
(5,1,1,'示例省','示例省输变电工程费率(2024)','费用表','安装工程取费表','2','fl=20,fl1=20',0,5),(6,1,1,'示例省','示例省输变电工程费率(2024)','费用表','安装工程取费表','3','fl=45,fl1=45',0,6),
(7,1,1,'示例省','示例省输变电工程费率(2024)','费用表','安装工程取费表','4','fl=5,fl1=5',0,7),(8,1,1,'示例省','示例省输变电工程费率(2024)','费用表','安装工程取费表','5','fl=9,fl1=9',0,8);
insert into stbgset(id,tname,zhlb,datafield,mc,width,isyc,sortid) values(1,'Cost_fl_xs','-1','partname','费用表',120,0,1),(2,'Cost_fl_xs','-1','code','序号',60,0,2),(3,'Cost_fl_xs','-1','value','费率',120,0,3),(4,'Cost_fl_xs','-1','id','ID',0,1,4);
insert into cost_fl_flset(mbid,tname,zhlb,strcz) values(1,'lr1','-1','xmlx=''@gcxz''');
insert into cost_fl_flbtm(code,mbid,mc) values('lr1',1,'利润');
insert into cost_fl_flxx(mbid,code,xmlx,qflb,rate) values(1,'lr1','新建','','5'),(1,'lr1','扩建','','5.5'),(1,'lr1','改造','','6');
insert into cost_fl_flbtm(code,mbid,mc) values('csf1',1,'措施费'),('jjf1',1,'间接费'),('sj1',1,'税金');
insert into cost_fl_flset(mbid,tname,zhlb,strcz) values(1,'csf1','-1',''),(1,'jjf1','-1',''),(1,'sj1','-1','');
insert into cost_fl_flxx(id,mbid,code,xmlx,qflb,rate,defaultrate) values(1,1,'csf1','建筑工程','措施费','12',12),(2,1,'csf1','安装工程','措施费','20',20),(3,1,'jjf1','建筑工程','间接费','25',25),(4,1,'jjf1','安装工程','间接费','45',45),
(7,1,'sj1','一般计税','税金','9',9),(8,1,'sj1','简易计税','税金','3',3);
insert into stbgset(id,tname,zhlb,datafield,mc,width,isyc,sortid) values(1401,'Cost_fl_flbtm','-1','code','代码',60,0,1),(1402,'Cost_fl_flbtm','-1','mc','费用名称',120,0,2),
(1404,'Cost_fl_flxx','-1','xmlx','工程类别',120,0,1),(1405,'Cost_fl_flxx','-1','qflb','费用',80,0,2),(1406,'Cost_fl_flxx','-1','Rate','费率(%)',60,0,3),(1407,'Cost_fl_flxx','-1','id','ID',0,1,4);
