create table cost_tj_set(id integer,nid integer,xmid integer,code text,mc text,nr text);
create table cost_zy_cjb(id integer,zykid text,cjid text,mc text,xhgg text,dw text,cjlb integer,dedj numeric,scdj numeric,nbdj numeric,sortid integer);
insert into cost_tj_set(id,nid,xmid,code,mc,nr) values(1,1,0,'dekmc','定额库',''),(2,2,0,'ver','版本','1.0'),(3,3,0,'newrq','建立日期','');
insert into cost_zy_cjb(id,zykid,cjid,mc,xhgg,dw,cjlb,dedj,scdj,nbdj,sortid) values(1,'1','R0001','技术工','','工日',1,120,120,120,1),(2,'1','C0001','水泥','P.O 42.5','t',2,400,400,400,2),
(3,'1','J0003','载重汽车','5t','台班',3,450,450,450,3),(4,'1','Z0001','角钢塔材','Q345','t',5,6500,6500,6500,4);
